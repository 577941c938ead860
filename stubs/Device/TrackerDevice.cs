// Stand-in for the tracking device at the far end of the serial link. It keeps real state (a
// parameter table, the stored configuration, SIM PIN state, sensor ids, status values and a flash
// area) and answers each command from it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SerialPortWrapper;

namespace DeviceStandIn
{
    /// <summary>
    /// Text commands end with byte 13 and are answered the same way. Binary commands are framed as
    /// 0xAA, command id, payload length (2 bytes, little-endian), payload, CRC-16/ARC of the bytes
    /// after 0xAA; answers as 0xAA, response id, command id, length, payload, CRC.
    /// </summary>
    public sealed class TrackerDevice : ISerialPort
    {
        private const byte FrameStart = 0xAA;
        private const byte Ack = 0x01, Nack = 0x02, Data = 0x03;
        private const int ValuesPerPacket = 4;

        private readonly object _lock = new object();
        private readonly List<byte> _input = new List<byte>();
        private readonly Queue<byte> _output = new Queue<byte>();
        private readonly SemaphoreSlim _outputAdded = new SemaphoreSlim(0);
        private string _pin = "0000";

        public TrackerDevice()
        {
            foreach (var id in new[] { 102, 110, 120, 800, 2010 })
            {
                Parameters[id] = "0";
            }

            Parameters[103] = "Tracker";
            Parameters[2001] = "internet";
            Parameters[2002] = string.Empty;
            Parameters[2004] = "8080";
            for (var id = 6000; id < 6005; id++)
            {
                Parameters[id] = string.Empty;
            }

            StoredParameters = new Dictionary<int, string>(Parameters);
        }

        /// <summary>
        /// The working parameter table: reads return it, writes change it.
        /// </summary>
        public Dictionary<int, string> Parameters { get; private set; } = new Dictionary<int, string>();

        /// <summary>
        /// The configuration kept over a restart: a store copies the working table here.
        /// </summary>
        public Dictionary<int, string> StoredParameters { get; private set; }

        public bool PinEnabled { get; private set; } = true;

        public int PinAttemptsLeft { get; private set; } = 3;

        public int ActiveSim { get; private set; }

        public List<byte[]> DallasIds { get; } = new List<byte[]>
        {
            new byte[] { 0x28, 0xFF, 0x4C, 0x1A, 0x61, 0x16, 0x03, 0x9E },
            new byte[] { 0x28, 0xFF, 0x91, 0x02, 0x62, 0x16, 0x04, 0x37 },
        };

        public List<byte[]> LlsIds { get; } = new List<byte[]> { new byte[] { 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x12, 0x5A } };

        /// <summary>
        /// Status values by group id, then by value id.
        /// </summary>
        public Dictionary<byte, Dictionary<int, string>> StatusValues { get; } = new Dictionary<byte, Dictionary<int, string>>
        {
            [1] = new Dictionary<int, string> { [200] = "24602", [201] = "-71", [202] = "1" },
            [2] = new Dictionary<int, string> { [300] = "54.6872", [301] = "25.2797", [302] = "112", [303] = "9", [304] = "1.1", [305] = "3" },
        };

        public byte[] Flash { get; } = new byte[256];

        /// <summary>
        /// While true, the store is refused (answered 0).
        /// </summary>
        public bool StorageReadOnly { get; set; }

        /// <summary>
        /// While true, nothing is answered.
        /// </summary>
        public bool Silent { get; set; }

        /// <summary>
        /// Index of a status data packet sent with a broken CRC, as a noisy line would; -1 for none.
        /// </summary>
        public int CorruptedPacket { get; set; } = -1;

        /// <summary>
        /// Power cycle: the working table goes back to the stored configuration.
        /// </summary>
        public void Restart()
        {
            lock (_lock)
            {
                Parameters = new Dictionary<int, string>(StoredParameters);
            }
        }

        public Task WriteAsync(byte[] data, CancellationToken cancellationToken)
        {
            lock (_lock)
            {
                _input.AddRange(data);
                while (ProcessNextCommand())
                {
                }
            }

            return Task.CompletedTask;
        }

        public async Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            while (true)
            {
                lock (_lock)
                {
                    if (_output.Count > 0)
                    {
                        var read = 0;
                        while (read < count && _output.Count > 0)
                        {
                            buffer[offset + read++] = _output.Dequeue();
                        }

                        return read;
                    }
                }

                await _outputAdded.WaitAsync(cancellationToken).ConfigureAwait(false);
            }
        }

        public void DiscardInBuffer()
        {
            lock (_lock)
            {
                _output.Clear();
            }
        }

        private bool ProcessNextCommand()
        {
            if (_input.Count == 0)
            {
                return false;
            }

            if (_input[0] == FrameStart)
            {
                if (_input.Count < 4 || _input.Count < 6 + _input[2] + (_input[3] << 8))
                {
                    return false;
                }

                var frame = _input.Take(6 + _input[2] + (_input[3] << 8)).ToArray();
                _input.RemoveRange(0, frame.Length);
                AnswerFrame(frame);
                return true;
            }

            var end = _input.IndexOf(13);
            if (end < 0)
            {
                return false;
            }

            var line = Encoding.ASCII.GetString(_input.Take(end).ToArray());
            _input.RemoveRange(0, end + 1);
            Send(Encoding.ASCII.GetBytes(AnswerText(line) + "\r"));
            return true;
        }

        private string AnswerText(string line)
        {
            var parts = line.Split(new[] { ':' }, 2);
            switch (parts[0])
            {
                case "RDCFG":
                    return "CFG:" + string.Join(";", Parameters.Select(p => p.Key.ToString(CultureInfo.InvariantCulture) + ":" + Uri.EscapeDataString(p.Value)));
                case "SETPARAM":
                    var accepted = 0;
                    foreach (var pair in (parts.Length > 1 ? parts[1] : string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        var idAndValue = pair.Split(new[] { ':' }, 2);
                        if (idAndValue.Length == 2 && int.TryParse(idAndValue[0], out var id) && Parameters.ContainsKey(id))
                        {
                            Parameters[id] = Uri.UnescapeDataString(idAndValue[1]);
                            accepted++;
                        }
                    }

                    return "SETPARAM_RESULT:" + accepted;
                case "CFGSTORE":
                    if (StorageReadOnly)
                    {
                        return "CFGSTORE:0";
                    }

                    StoredParameters = new Dictionary<int, string>(Parameters);
                    return "CFGSTORE:1";
                case "SIMPIN" when parts.Length > 1:
                    return "SIMPIN:" + ChangeSim(parts[1].Split(':'));
                default:
                    return "ERROR";
            }
        }

        /// <summary>
        /// Operation codes: 0 enter PIN, 1 change PIN, 2 enable PIN, 3 disable PIN, 4 toggle the
        /// active SIM. Answers status (0 done, 1 wrong PIN, 2 blocked, 3 invalid request), attempts
        /// left, PIN enabled (1/0) and active SIM.
        /// </summary>
        private string ChangeSim(string[] fields)
        {
            var status = 3;
            if (fields.Length == 3 && int.TryParse(fields[0], out var code) && code >= 0 && code <= 4)
            {
                if (code == 4)
                {
                    ActiveSim ^= 1;
                    status = 0;
                }
                else if (PinAttemptsLeft == 0)
                {
                    status = 2;
                }
                else if (fields[1] != _pin)
                {
                    status = --PinAttemptsLeft == 0 ? 2 : 1;
                }
                else if (code == 1 && (fields[2].Length < 4 || fields[2].Length > 8 || !fields[2].All(char.IsDigit)))
                {
                    status = 3;
                }
                else
                {
                    PinAttemptsLeft = 3;
                    _pin = code == 1 ? fields[2] : _pin;
                    PinEnabled = code == 2 || (code != 3 && PinEnabled);
                    status = 0;
                }
            }

            return string.Join(":", status, PinAttemptsLeft, PinEnabled ? 1 : 0, ActiveSim);
        }

        private void AnswerFrame(byte[] frame)
        {
            var commandId = frame[1];
            var payload = frame.Skip(4).Take(frame.Length - 6).ToArray();
            if (Crc16(frame, 1, frame.Length - 3) != frame[frame.Length - 2] + (frame[frame.Length - 1] << 8))
            {
                SendFrame(Nack, commandId, Encoding.ASCII.GetBytes("CRC"));
                return;
            }

            switch (commandId)
            {
                case 0x10:
                    SendFrame(Data, commandId, DallasIds.SelectMany(id => id).ToArray());
                    break;
                case 0x11:
                    SendFrame(Data, commandId, LlsIds.SelectMany(id => id).ToArray());
                    break;
                case 0x20 when payload.Length == 1 && StatusValues.ContainsKey(payload[0]):
                    var packets = StatusValues[payload[0]]
                        .Select((value, index) => new { value, index })
                        .GroupBy(x => x.index / ValuesPerPacket, x => x.value)
                        .ToList();
                    SendFrame(Ack, commandId, new[] { (byte)packets.Count });
                    for (var i = 0; i < packets.Count; i++)
                    {
                        SendFrame(Data, commandId, packets[i].SelectMany(EncodeStatusValue).ToArray(), corrupt: i == CorruptedPacket);
                    }

                    break;
                case 0x30 when payload.Length >= 4 && BitConverter.ToInt32(payload, 0) >= 0 && BitConverter.ToInt32(payload, 0) + payload.Length - 4 <= Flash.Length:
                    Array.Copy(payload, 4, Flash, BitConverter.ToInt32(payload, 0), payload.Length - 4);
                    SendFrame(Ack, commandId, new byte[0]);
                    break;
                case 0x31 when payload.Length == 6 && BitConverter.ToInt32(payload, 0) >= 0 && BitConverter.ToInt32(payload, 0) + BitConverter.ToUInt16(payload, 4) <= Flash.Length:
                    SendFrame(Data, commandId, Flash.Skip(BitConverter.ToInt32(payload, 0)).Take(BitConverter.ToUInt16(payload, 4)).ToArray());
                    break;
                default:
                    SendFrame(Nack, commandId, Encoding.ASCII.GetBytes("Invalid request"));
                    break;
            }
        }

        private static IEnumerable<byte> EncodeStatusValue(KeyValuePair<int, string> value)
        {
            var text = Encoding.ASCII.GetBytes(value.Value);
            return new[] { (byte)value.Key, (byte)(value.Key >> 8), (byte)text.Length }.Concat(text);
        }

        private void SendFrame(byte responseId, byte commandId, byte[] payload, bool corrupt = false)
        {
            var frame = new List<byte> { FrameStart, responseId, commandId, (byte)payload.Length, (byte)(payload.Length >> 8) };
            frame.AddRange(payload);
            var crc = Crc16(frame.ToArray(), 1, frame.Count - 1) ^ (corrupt ? 0xFFFF : 0);
            frame.Add((byte)crc);
            frame.Add((byte)(crc >> 8));
            Send(frame.ToArray());
        }

        private void Send(byte[] bytes)
        {
            if (Silent)
            {
                return;
            }

            foreach (var b in bytes)
            {
                _output.Enqueue(b);
            }

            _outputAdded.Release();
        }

        private static int Crc16(byte[] bytes, int offset, int count)
        {
            var crc = 0;
            for (var i = offset; i < offset + count; i++)
            {
                crc ^= bytes[i];
                for (var bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
                }
            }

            return crc;
        }
    }
}
