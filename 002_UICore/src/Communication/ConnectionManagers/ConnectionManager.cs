/*
 * Exchanges request/response commands over Link to read the device configuration, write and store
 * parameters, and run SIM PIN operations. Each reply is read until byte 13 within a timeout. All
 * three methods share _semaphore: they acquire it before using Link and release it in finally,
 * even when a step fails or throws. Each step is chained with OnSuccess and Ensure, so the first
 * failing step's message becomes the returned failure.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Jalterex.Functional;
using UI.Core.Conventions;
using UI.Core.Communication.Commands;
using UI.Core.Communication.Commands.SimOperation;
using UI.Core.Communication.Interfaces;
using UI.Core.Communication.Serial;
using UI.Core.Communication.Timeouts;
using UI.Core.Communication.Commands.StoreConfiguration;
using SerialPortWrapper;

namespace UI.Core.Communication.ConnectionManagers
{
    public sealed partial class ConnectionManager : IConnectionManager
    {
        /// <summary>
        /// Makes up to 10 attempts and returns the first successful parse. The worst case is ten
        /// timeouts plus ten one-second pauses before the final failure.
        /// </summary>
        public async Task<Result<List<ResponseValue>>> SendReadCommand(CancellationToken cancellationToken)
        {
            // Only this method passes the token to the semaphore wait. If cancellation throws
            // here, the try is never entered, so nothing is released.
            await _semaphore.WaitAsync(cancellationToken)
                .ConfigureAwait(continueOnCapturedContext: false);
            try
            {
                for (var i = 0; i < 10; i++)
                {
                    // One attempt writes the read command, waits for a reply ending in byte 13
                    // within Timeout, and then parses it into values. A failure at any of these
                    // steps turns this attempt into a failure.
                    var result = await Link
                        .WriteAsync(ReadConfigurationCommand.Default, cancellationToken)
                        .OnSuccess(() => ResultTimeoutExtension
                            .ExecuteWithTimeout<Response>(
                                token => Link.ReadAsync(token, new byte[] { 13 }),
                                Timeout,
                                "Failed to get response",
                                cancellationToken)
                            .ToResult("Failed to get response"))
                        .OnSuccess(response => GetResponseValues(response).ToResult("Failed to get parameters"))
                        .ConfigureAwait(continueOnCapturedContext: false);
                    if (result.IsSuccess)
                        return result;

                    // This pause also follows the tenth failed attempt. If it is cancelled, it
                    // throws rather than returning a failed Result.
                    await Task.Delay(1000, cancellationToken)
                        .ConfigureAwait(continueOnCapturedContext: false);
                }
                // This is reached only after every attempt has failed.
                return Result.Fail<List<ResponseValue>>("Failed to read the configuration");
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// Writes the entries in one or more batches, then sends a store command. The store is sent
        /// only if every batch reports a parameter count that matches what was sent.
        /// </summary>
        public async Task<Result> WriteAsync(
            CancellationToken cancellationToken,
            Dictionary<int, object> propertyEntries)
        {
            await _semaphore.WaitAsync()
                .ConfigureAwait(continueOnCapturedContext: false);
            try
            {
                // Create may split the entries into several commands. Each command's
                // ParameterCount is compared with the count the device echoes back.
                foreach (var command in SetParametersCommand
                    .Create(propertyEntries.Select(x => new SetParameter(x.Key, x.Value))))
                {
                    var result = await Link
                        .WriteAsync(command, cancellationToken)
                        .OnSuccess(() => ResultTimeoutExtension
                            .ExecuteWithTimeout<Response>(
                                token => Link.ReadAsync(token, new byte[] { 13 }),
                                Timeout,
                                "Failed to get response",
                                cancellationToken)
                            .ToResult("Failed to get response"))
                        .OnSuccess(response => GetSetParametersResult(response))
                        .Ensure(paramCount => paramCount == command.ParameterCount,
                            "SETPARAM_RESULT does not match")
                        .ConfigureAwait(continueOnCapturedContext: false);
                    // The method stops at the first failed batch. Batches already written are not
                    // stored, because the store command below is never sent.
                    if (result.IsFailure)
                        return result;
                }

                // Asks the device to persist the written parameters. The call succeeds only when
                // the parsed store value is exactly 1.
                return await Link
                    .WriteAsync(new StoreConfigurationCommand(), cancellationToken)
                    .OnSuccess(() => ResultTimeoutExtension
                        .ExecuteWithTimeout<Response>(
                            token => Link.ReadAsync(token, new byte[] { 13 }),
                            Timeout,
                            "Timeout",
                            cancellationToken)
                        .ToResult("Failed get response"))
                    .OnSuccess(response => GetStoreConfigurationValue(response))
                    .Ensure(value => value == 1, "Save command failed")
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// Sends one SIM PIN operation and parses the reply into SimOperationInfo. Only
        /// ToggleActiveSim waits 25000 instead of Timeout.
        /// </summary>
        public async Task<Result<SimOperationInfo>> ChangeSimStateAsync(SimPinOperationCode operationCode, string currentPin, string newPin,
            CancellationToken cancellationToken)
        {
            await _semaphore.WaitAsync()
                .ConfigureAwait(continueOnCapturedContext: false);
            try
            {
                // Both PINs are passed through to the command for every operation code.
                var command = new SimPinOperationCommand(operationCode, currentPin, newPin);
                return await Link
                    .WriteAsync(command, cancellationToken)
                    .OnSuccess(async () => await ResultTimeoutExtension
                        .ExecuteWithTimeout<Response>(
                            token => Link.ReadAsync(token, new byte[] { 13 }),
                            operationCode == SimPinOperationCode.ToggleActiveSim
                                ? 25000
                                : Timeout,
                            "Timeout",
                            cancellationToken)
                        .ToResult("Failed set simpin"))
                    .OnSuccess(response => SimPinResponseParser.GetSimOperationInfo(response))
                    .ToResult("Failed to get response")
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
            finally
            {
                // The release runs after the awaited chain completes, so the next caller cannot
                // use Link while this reply is still pending.
                _semaphore.Release();
            }
        }
    }
}
