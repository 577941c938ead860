using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DeviceStandIn;
using Jalterex.Functional;
using UI.Core.Communication.Commands.SimOperation;
using UI.Core.Communication.ConnectionManagers;
using UI.Core.Communication.Responses.AdvancedResponses;
using UI.Core.Conventions;
using UI.Core.Helpers.Enums;

namespace UI.Core.Example
{
    /// <summary>
    /// Connects a ConnectionManager to a device, reads its configuration, writes and saves the
    /// parameters given, reads again, runs a SIM PIN operation, reads status data and sensor ids,
    /// and writes to flash.
    /// </summary>
    public static class Program
    {
        private const string Usage =
            "Usage: UI.Core.Example.exe [--set ID=VALUE]... [--sim OPERATION CURRENT_PIN NEW_PIN]\n" +
            "       [--flash HEX_BYTES]\n" +
            "OPERATION is one of: " + "EnterPin, ChangePin, EnablePin, DisablePin, ToggleActiveSim.";

        public static int Main(string[] args)
        {
            try
            {
                // GetResult rethrows the original exception rather than an AggregateException, so
                // an ArgumentException from Run is caught here.
                return Run(new Queue<string>(args)).GetAwaiter().GetResult();
            }
            catch (ArgumentException exception)
            {
                Console.Error.WriteLine(exception.Message);
                Console.Error.WriteLine(Usage);
                return 2;
            }
        }

        private static async Task<int> Run(Queue<string> args)
        {
            var parameters = new Dictionary<int, object>();
            string[] sim = null;
            byte[] flash = null;
            while (args.Count > 0)
            {
                var option = args.Dequeue();
                // Every option consumes one value before the switch, including an unknown one.
                var value = args.Count > 0 ? args.Dequeue() : throw new ArgumentException($"Option '{option}' needs a value.");
                switch (option)
                {
                    case "--set":
                        // Splitting into at most two parts keeps '=' in the value: "5=a=b" sets id
                        // 5 to "a=b". A repeated id keeps its last value.
                        var idAndValue = value.Split(new[] { '=' }, 2);
                        parameters[ParseInt(idAndValue[0])] = idAndValue.Length == 2 ? idAndValue[1] : throw new ArgumentException($"'{value}' is not ID=VALUE.");
                        break;
                    case "--sim":
                        // Missing PINs become empty strings, so "--sim ToggleActiveSim" works on
                        // its own.
                        sim = new[] { value, args.Count > 0 ? args.Dequeue() : string.Empty, args.Count > 0 ? args.Dequeue() : string.Empty };
                        break;
                    case "--flash": flash = ParseHex(value); break;
                    default: throw new ArgumentException($"Unknown option '{option}'.");
                }
            }

            var operation = SimPinOperationCode.EnterPin;
            // Enum.TryParse matches names case-sensitively and also accepts any number, even one
            // that is not a named operation.
            if (sim != null && !Enum.TryParse(sim[0], out operation))
            {
                throw new ArgumentException($"'{sim[0]}' is not a SIM PIN operation.");
            }

            var connection = new ConnectionManager(new TrackerDevice());
            var token = CancellationToken.None;

            Print("Configuration", await connection.SendReadCommand(token), Format);
            if (parameters.Count > 0)
            {
                var written = await connection.WriteAsync(token, parameters);
                Console.WriteLine(written.IsSuccess ? $"Wrote and saved {parameters.Count} parameter(s)." : "Write failed: " + written.Error);
                Print("Configuration read again", await connection.SendReadCommand(token), Format);
            }

            if (sim != null)
            {
                // ActiveSim + 1 is printed, so the first SIM shows as 1.
                Print($"SIM {operation}", await connection.ChangeSimStateAsync(operation, sim[1], sim[2], token),
                    info => $"{info.Status}, attempts left {info.AttemptsLeft}, PIN {(info.PinEnabled ? "enabled" : "disabled")}, active SIM {info.ActiveSim + 1}");
            }

            foreach (var group in new[] { ExtendedStatusDataGroup.Gsm, ExtendedStatusDataGroup.Gnss })
            {
                Print($"Status data {group}", await connection.ReadExtendedStatusData(token, group, AdvancedCommand.CommandId.ReadExtendedStatusData), Format);
            }

            Print("Dallas sensor ids", await connection.GetDallasOrLlsIdsAsync(SensorType.Dallas, token), FormatIds);
            Print("LLS sensor ids", await connection.GetDallasOrLlsIdsAsync(SensorType.Lls, token), FormatIds);

            if (flash != null)
            {
                // Four zero bytes lead the data as its start address 0.
                var written = await connection.WriteToFlash(token, AdvancedCommand.CommandId.WriteFlash, new byte[4].Concat(flash).ToArray());
                Console.WriteLine(written.IsSuccess ? $"Wrote {flash.Length} byte(s) to flash at 0." : "Flash write failed: " + written.Error);
                // Address 0, then the length as a ushort in machine byte order. For example, 3
                // bytes give 00 00 00 00 03 00 on a little-endian machine. A length over 65535
                // wraps.
                var readBack = new byte[4].Concat(BitConverter.GetBytes((ushort)flash.Length)).ToArray();
                Print("Flash read back", await connection.WriteCommandAsync(token, AdvancedCommand.CommandId.ReadFlash, readBack),
                    response => BitConverter.ToString(response.Payload));
            }

            return 0;
        }

        private static void Print<T>(string title, Result<T> result, Func<T, string> format)
        {
            Console.WriteLine(result.IsSuccess ? $"{title}: {format(result.Value)}" : $"{title} failed: {result.Error}");
        }

        private static string Format(List<ResponseValue> values) =>
            string.Join(", ", values.Select(v => $"{v.Id}={v.Value}"));

        /// <summary>
        /// Eight bytes per id, printed as 16 hex digits. A trailing remainder shorter than 8 bytes
        /// is dropped.
        /// </summary>
        private static string FormatIds(byte[] ids) =>
            string.Join(" ", Enumerable.Range(0, ids.Length / 8).Select(i => BitConverter.ToString(ids, i * 8, 8).Replace("-", string.Empty)));

        private static int ParseInt(string text) =>
            int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number) ? number : throw new ArgumentException($"'{text}' is not a number.");

        private static byte[] ParseHex(string hex)
        {
            // Upper- and lower-case hex digits are both accepted. An empty string passes and gives
            // no bytes.
            if (hex.Length % 2 != 0 || !hex.All(Uri.IsHexDigit))
            {
                throw new ArgumentException($"'{hex}' is not hex bytes.");
            }

            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }
    }
}
