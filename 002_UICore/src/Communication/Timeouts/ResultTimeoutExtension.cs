using System;
using System.Threading;
using System.Threading.Tasks;
using Jalterex.Functional;

namespace UI.Core.Communication.Timeouts
{
    public static class ResultTimeoutExtension
    {
        /// <summary>
        /// Runs the read with a token that is also cancelled after timeout milliseconds; a read
        /// cut off by the timeout fails with timeoutMessage. Cancelling the caller's token throws.
        /// </summary>
        public static async Task<Result<Maybe<T>>> ExecuteWithTimeout<T>(Func<CancellationToken, Task<Maybe<T>>> read, int timeout,
            string timeoutMessage, CancellationToken cancellationToken)
        {
            using (var timeoutSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
            {
                timeoutSource.CancelAfter(timeout);
                try
                {
                    return Result.Ok(await read(timeoutSource.Token).ConfigureAwait(false));
                }
                catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
                {
                    return Result.Fail<Maybe<T>>(timeoutMessage);
                }
            }
        }
    }
}
