using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Jalterex.Functional;
using log4net;
using SerialPortWrapper;
using UI.Core.Communication.Responses.AdvancedResponses;
using UI.Core.Communication.Serial;
using UI.Core.Communication.Timeouts;
using UI.Core.Conventions;

namespace UI.Core.Communication.ConnectionManagers
{
    /// <summary>
    /// Talks to one device over its serial port: the link, and the parsing of its replies that the
    /// commands in the other parts share.
    /// </summary>
    public sealed partial class ConnectionManager
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ConnectionManager));
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
        private readonly AdvancedCommandFactory _commandFactory = new AdvancedCommandFactory();

        public ConnectionManager(ISerialPort port)
        {
            Link = new SerialLink(port);
        }

        public SerialLink Link { get; }

        /// <summary>
        /// Milliseconds to wait for a reply.
        /// </summary>
        public int Timeout { get; set; } = 3000;

        /// <summary>
        /// Reads "CFG:" and id:value pairs separated by ';', values URI-escaped. Any other reply
        /// gives none.
        /// </summary>
        private static Maybe<List<ResponseValue>> GetResponseValues(Response response)
        {
            var text = response.Text;
            if (!text.StartsWith("CFG:", StringComparison.Ordinal))
            {
                return Maybe<List<ResponseValue>>.None;
            }

            var values = new List<ResponseValue>();
            foreach (var pair in text.Substring(4).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var idAndValue = pair.Split(new[] { ':' }, 2);
                if (idAndValue.Length != 2 || !int.TryParse(idAndValue[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out var id))
                {
                    return Maybe<List<ResponseValue>>.None;
                }

                values.Add(new ResponseValue(id, Uri.UnescapeDataString(idAndValue[1])));
            }

            return values;
        }

        /// <summary>
        /// How many parameters the device accepted, from "SETPARAM_RESULT:n".
        /// </summary>
        private static Result<int> GetSetParametersResult(Response response) => GetReplyNumber(response, "SETPARAM_RESULT:");

        /// <summary>
        /// The save's result, from "CFGSTORE:n"; 1 means saved.
        /// </summary>
        private static Result<int> GetStoreConfigurationValue(Response response) => GetReplyNumber(response, "CFGSTORE:");

        private static Result<int> GetReplyNumber(Response response, string prefix)
        {
            var text = response.Text;
            return text.StartsWith(prefix, StringComparison.Ordinal) && int.TryParse(text.Substring(prefix.Length), NumberStyles.Integer, CultureInfo.InvariantCulture, out var number)
                ? Result.Ok(number)
                : Result.Fail<int>($"Unexpected reply '{text}'.");
        }

        /// <summary>
        /// Reads one reply to the command, which must be of the expected kind.
        /// </summary>
        private async Task<Result<AdvancedResponse>> AdvancedReadInternal(AdvancedCommand command, AdvancedCommand.ResponseId expectedResponse, CancellationToken cancellationToken)
        {
            var response = await AdvancedReadInternal(command, cancellationToken).ConfigureAwait(false);
            return response.IsSuccess && response.Value.Response != expectedResponse
                ? Result.Fail<AdvancedResponse>($"Expected {expectedResponse}, got {response.Value.Response}.")
                : response;
        }

        /// <summary>
        /// Reads one reply to the command within Timeout; fails on a timeout, a CRC mismatch, a
        /// reply to another command or a Nack.
        /// </summary>
        private async Task<Result<AdvancedResponse>> AdvancedReadInternal(AdvancedCommand command, CancellationToken cancellationToken)
        {
            var frame = await ResultTimeoutExtension
                .ExecuteWithTimeout<byte[]>(ReadFrameAsync, Timeout, "Timeout", cancellationToken)
                .ToResult("Failed to get response")
                .ConfigureAwait(false);
            return frame.IsSuccess ? AdvancedResponse.Parse(frame.Value, command.Id) : Result.Fail<AdvancedResponse>(frame.Error);
        }

        private async Task<Maybe<byte[]>> ReadFrameAsync(CancellationToken cancellationToken)
        {
            var header = await Link.ReadAsync(cancellationToken, AdvancedResponse.HeaderLength).ConfigureAwait(false);
            var rest = await Link.ReadAsync(cancellationToken, header.Value[3] + (header.Value[4] << 8) + 2).ConfigureAwait(false);
            return header.Value.Concat(rest.Value).ToArray();
        }
    }
}
