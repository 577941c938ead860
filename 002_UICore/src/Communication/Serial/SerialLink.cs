/*
 * Buffers bytes from the port and hands them out either up to a terminator or by exact count. Each
 * ReadAsync calls ReceiveAsync in a loop, appending up to 256 bytes per port read, until the
 * buffer holds what it needs. Take then removes those bytes from the front, so any leftovers serve
 * the next read. WriteAsync clears both this buffer and the port's input buffer before sending, so
 * earlier replies never reach later reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Jalterex.Functional;
using SerialPortWrapper;
using UI.Core.Communication.Interfaces;

namespace UI.Core.Communication.Serial
{
    /// <summary>
    /// Writes commands to a serial port and reads its replies. Bytes read past a reply are kept
    /// for the next read; writing a command drops whatever was left from earlier replies.
    /// </summary>
    public sealed class SerialLink
    {
        private readonly ISerialPort _port;
        /// <summary>
        /// Holds bytes received but not yet handed out, oldest first. Only Take removes them from
        /// the front.
        /// </summary>
        private readonly List<byte> _received = new List<byte>();

        public SerialLink(ISerialPort port)
        {
            _port = port;
        }

        public async Task<Result> WriteAsync(ICommand command, CancellationToken cancellationToken)
        {
            // Only I/O, invalid-operation and access errors become a failed result. Cancellation
            // and other exceptions propagate to the caller.
            try
            {
                _received.Clear();
                _port.DiscardInBuffer();
                await _port.WriteAsync(command.GetBytes(), cancellationToken).ConfigureAwait(false);
                return Result.Ok();
            }
            catch (Exception exception) when (exception is IOException || exception is InvalidOperationException || exception is UnauthorizedAccessException)
            {
                return Result.Fail("Failed to write command: " + exception.Message);
            }
        }

        /// <summary>
        /// Reads up to and including the terminator, which the response leaves out.
        /// </summary>
        public async Task<Maybe<Response>> ReadAsync(CancellationToken cancellationToken, byte[] terminator)
        {
            int end;
            // The wait ends only when the terminator arrives or a port read throws, for example on
            // cancellation.
            while ((end = IndexOf(terminator)) < 0)
            {
                await ReceiveAsync(cancellationToken).ConfigureAwait(false);
            }

            // Takes the terminator too, so it leaves the buffer, then keeps only the bytes before
            // it. Example: a buffer "OK\r\nX" with terminator "\r\n" gives "OK" and leaves "X".
            return new Response(Take(end + terminator.Length).Take(end).ToArray());
        }

        /// <summary>
        /// Reads exactly count bytes.
        /// </summary>
        public async Task<Maybe<byte[]>> ReadAsync(CancellationToken cancellationToken, int count)
        {
            while (_received.Count < count)
            {
                await ReceiveAsync(cancellationToken).ConfigureAwait(false);
            }

            return Take(count);
        }

        private async Task ReceiveAsync(CancellationToken cancellationToken)
        {
            var buffer = new byte[256];
            var read = await _port.ReadAsync(buffer, 0, buffer.Length, cancellationToken).ConfigureAwait(false);
            _received.AddRange(buffer.Take(read));
        }

        private byte[] Take(int count)
        {
            var bytes = _received.Take(count).ToArray();
            // Both callers reach this only after their loops ensure the buffer holds at least
            // count bytes.
            _received.RemoveRange(0, count);
            return bytes;
        }

        private int IndexOf(byte[] terminator)
        {
            // Checks each start where the whole terminator fits, and the first match wins.
            for (var i = 0; i + terminator.Length <= _received.Count; i++)
            {
                if (!terminator.Where((b, j) => _received[i + j] != b).Any())
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
