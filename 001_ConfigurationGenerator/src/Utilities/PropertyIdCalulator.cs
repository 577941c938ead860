namespace Configuration.Generator.Utilities
{
    public static class PropertyIdCalulator
    {
        /// <summary>
        /// Parameter id of a setting: the block's base id, plus the setting's index within its
        /// group, plus one offset per group. With index, group and offset 0 the base id itself is
        /// returned.
        /// </summary>
        public static int CalculatePropertyId(int index, int group, int startId, int offset)
        {
            return startId + group * offset + index;
        }
    }
}
