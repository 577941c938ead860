namespace UI.Core.Helpers.Enums
{
    /// <summary>
    /// Group of status values that one extended status request reads.
    /// </summary>
    public enum ExtendedStatusDataGroup : byte
    {
        Gsm = 1,
        Gnss = 2
    }
}
