namespace UI.Core.Communication.Commands.StoreConfiguration
{
    /// <summary>
    /// Saves the parameters on the device; the reply "CFGSTORE:1" means saved.
    /// </summary>
    public sealed class StoreConfigurationCommand : TextCommand
    {
        protected override string Text => "CFGSTORE";
    }
}
