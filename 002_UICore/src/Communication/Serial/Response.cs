using System.Text;

namespace UI.Core.Communication.Serial
{
    /// <summary>
    /// Bytes of one reply, without its terminator.
    /// </summary>
    public sealed class Response
    {
        public Response(byte[] bytes)
        {
            Bytes = bytes;
        }

        public byte[] Bytes { get; }

        public string Text => Encoding.ASCII.GetString(Bytes);
    }
}
