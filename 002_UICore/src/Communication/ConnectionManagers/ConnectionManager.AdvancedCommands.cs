/*
 * Sends advanced commands over the shared Link and reads their replies, with each exchange of a
 * write and its reads run while holding _semaphore, so these methods never interleave on the link.
 * Each method builds a command with _commandFactory, writes it, and reads the answer through
 * AdvancedReadInternal. The steps are chained as Results, so the first failure skips the remaining
 * steps and is returned. Extended status reads first take an Ack that states how many more packets
 * follow, then read and decode that many. The semaphore is released in finally, so a failure or an
 * exception still frees the link for the next caller.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using SerialPortWrapper;
using Jalterex.Functional;
using UI.Core.Communication.Responses.AdvancedResponses;
using UI.Core.Conventions;
using UI.Core.Helpers.Enums;
using UI.Core.Helpers.Extensions;

namespace UI.Core.Communication.ConnectionManagers
{
    // ReSharper disable once UnusedMember.Global
    public sealed partial class ConnectionManager
    {
        /// <summary>
        /// Returns the decoded values of all follow-up packets in the order they were read; if the
        /// Ack announces zero packets, the loop is skipped and an empty list is returned.
        /// </summary>
        public async Task<Result<List<ResponseValue>>> ReadExtendedStatusData(CancellationToken cancellationToken, ExtendedStatusDataGroup extendedStatusDataGroup, AdvancedCommand.CommandId commandId)
        {
            // The cancellation token is not passed to WaitAsync, so waiting for the lock cannot be
            // cancelled.
            await _semaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                var payload = extendedStatusDataGroup.Value();

                var readCommand = _commandFactory.CreateCommand(commandId, payload);

                // The write, the Ack read and the count extraction run in sequence; a failed write
                // skips the Ack read, and its error becomes the returned failure.
                var additionalResponseCount = await Link.WriteAsync(readCommand.Value, cancellationToken)
                    .OnSuccess(() => AdvancedReadInternal(readCommand.Value, AdvancedCommand.ResponseId.Ack, cancellationToken))
                    .OnSuccess(response => response.ToAdditionalResponsesCount(AdvancedCommand.ResponseId.Ack))
                    .ConfigureAwait(false);

                if (additionalResponseCount.IsFailure)
                    return Result.Fail<List<ResponseValue>>(additionalResponseCount.Error);

                Log.DebugFormat("Expected packets: {0}", additionalResponseCount.Value);

                var responseValues = new List<ResponseValue>();
                var responseFailed = false;

                // Any failed packet ends the call. For example, with 3 expected packets and a
                // failure on the second, the values from the first are dropped and only the
                // failure is returned.
                for (var i = 0; i < additionalResponseCount.Value; i++)
                {
                    // The flag set by OnFailure, not the returned Result, decides failure, and the
                    // caller always gets "Crc failed." instead of the underlying error.
                    var getAdditionalInfo = await AdvancedReadInternal(readCommand.Value, cancellationToken)
                        .OnFailure(() => responseFailed = true)
                        .OnSuccess(response => Result.Ok(StatusDataResponse.GetValues(response, true)))
                        .OnSuccess(values => responseValues.AddRange(values))
                        .ConfigureAwait(false);

                    if (responseFailed)
                        return Result.Fail<List<ResponseValue>>("Crc failed.");
                }

                return Result.Ok(responseValues);
            }
            finally
            {
                _semaphore.Release();
            }
        }

        public async Task<Result<byte[]>> GetDallasOrLlsIdsAsync(SensorType sensorType, CancellationToken cancellationToken)
        {
            await _semaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                // Any sensor type other than Lls requests the Dallas temperature ids.
                var commandId = sensorType == SensorType.Lls ? AdvancedCommand.CommandId.RequestLlsFuelIds : AdvancedCommand.CommandId.RequestDallasTemperatureIds;

                // A failed factory result becomes a failure with "Invalid command", and the write
                // and read are skipped.
                var result = await _commandFactory.CreateCommand(commandId)
                    .ToTaskResult("Invalid command")
                    .OnSuccess(command => Link.WriteAsync(command, cancellationToken)
                        .OnSuccess(() => AdvancedReadInternal(command, cancellationToken)))
                    .ConfigureAwait(false);

                // Only the payload bytes of the reply are returned; the rest of the response is
                // discarded.
                if (result.IsSuccess)
                    return Result.Ok(result.Value.Payload);
                return Result.Fail<byte[]>(result.Error);
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// Reports only success or failure; the reply read after the write is not returned.
        /// </summary>
        public async Task<Result> WriteToFlash(CancellationToken cancellationToken, AdvancedCommand.CommandId commandId, byte[] payloadBytes)
        {
            await _semaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                return await _commandFactory.CreateCommand(commandId, payloadBytes)
                    .ToTaskResult("Invalid command")
                    .OnSuccess(command => Link.WriteAsync(command, cancellationToken)
                        .OnSuccess(() => AdvancedReadInternal(command, cancellationToken)))
                    .ConfigureAwait(false);
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// Runs the same exchange as WriteToFlash but gives the caller the reply itself.
        /// </summary>
        public async Task<Result<AdvancedResponse>> WriteCommandAsync(CancellationToken cancellationToken, AdvancedCommand.CommandId commandId, byte[] payloadBytes)
        {
            await _semaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                return await _commandFactory.CreateCommand(commandId, payloadBytes)
                    .ToTaskResult("Invalid command")
                    .OnSuccess(command => Link.WriteAsync(command, cancellationToken)
                        .OnSuccess(() => AdvancedReadInternal(command, cancellationToken)))
                    .ConfigureAwait(false);
            }
            finally
            {
                _semaphore.Release();
            }
        }
    }
}
