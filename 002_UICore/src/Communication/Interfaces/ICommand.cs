namespace UI.Core.Communication.Interfaces
{
    /// <summary>
    /// A command as the bytes that the link writes.
    /// </summary>
    public interface ICommand
    {
        byte[] GetBytes();
    }
}
