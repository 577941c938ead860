// Stand-in for the SerialPortWrapper library, which no package serves here: the port members that
// the connection manager's link calls.
using System.Threading;
using System.Threading.Tasks;

namespace SerialPortWrapper
{
    public interface ISerialPort
    {
        Task WriteAsync(byte[] data, CancellationToken cancellationToken);

        /// <summary>
        /// Waits for at least one byte and returns how many were read.
        /// </summary>
        Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken);

        /// <summary>
        /// Drops the bytes received and not yet read.
        /// </summary>
        void DiscardInBuffer();
    }
}
