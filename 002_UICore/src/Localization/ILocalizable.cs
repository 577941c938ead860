namespace UI.Core.Localization
{
    /// <summary>
    /// A control whose text is looked up by key, with the unlocalized text as fallback.
    /// </summary>
    public interface ILocalizable
    {
        string PropertyId { get; }
        string LocalizationKey { get; }
        string TooltipLocalizationKey { get; }
        string UnlocalizedValue { get; }
        object[] Params { get; }
    }
}
