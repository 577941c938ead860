namespace UI.Core.Conventions
{
    /// <summary>
    /// One parameter or status value as the device reported it.
    /// </summary>
    public sealed class ResponseValue
    {
        public ResponseValue(int id, string value)
        {
            Id = id;
            Value = value;
        }

        public int Id { get; }

        public string Value { get; }
    }
}
