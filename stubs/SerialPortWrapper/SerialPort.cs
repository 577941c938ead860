// Stand-in for the SerialPortWrapper library: a real serial port behind ISerialPort.
using System.Threading;
using System.Threading.Tasks;

namespace SerialPortWrapper
{
    public sealed class SerialPort : ISerialPort
    {
        private readonly System.IO.Ports.SerialPort _port;

        public SerialPort(string portName, int baudRate)
        {
            _port = new System.IO.Ports.SerialPort(portName, baudRate);
            _port.Open();
        }

        public Task WriteAsync(byte[] data, CancellationToken cancellationToken) =>
            _port.BaseStream.WriteAsync(data, 0, data.Length, cancellationToken);

        public Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken) =>
            _port.BaseStream.ReadAsync(buffer, offset, count, cancellationToken);

        public void DiscardInBuffer() => _port.DiscardInBuffer();
    }
}
