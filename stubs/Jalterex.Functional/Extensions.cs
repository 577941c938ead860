// Stand-in for the maker's Functional library: only the extension methods this project chains.
using System;
using System.Threading.Tasks;

namespace Jalterex.Functional
{
    public static class MaybeExtensions
    {
        public static Result<T> ToResult<T>(this Maybe<T> maybe, string error) =>
            maybe.HasValue ? Result.Ok(maybe.Value) : Result.Fail<T>(error);

        public static Task<Result<T>> ToTaskResult<T>(this Maybe<T> maybe, string error) =>
            Task.FromResult(maybe.ToResult(error));

        /// <summary>
        /// A failure keeps its error; a success holding no value fails with the given error.
        /// </summary>
        public static async Task<Result<T>> ToResult<T>(this Task<Result<Maybe<T>>> task, string error)
        {
            var result = await task.ConfigureAwait(false);
            return result.IsFailure ? Result.Fail<T>(result.Error) : result.Value.ToResult(error);
        }
    }

    /// <summary>
    /// Each step runs only when the previous one succeeded; a failure is passed on unchanged.
    /// </summary>
    public static class AsyncResultExtensions
    {
        public static async Task<Result<K>> OnSuccess<K>(this Task<Result> task, Func<Task<Result<K>>> func)
        {
            var result = await task.ConfigureAwait(false);
            return result.IsFailure ? Result.Fail<K>(result.Error) : await func().ConfigureAwait(false);
        }

        public static async Task<Result<K>> OnSuccess<T, K>(this Task<Result<T>> task, Func<T, Task<Result<K>>> func)
        {
            var result = await task.ConfigureAwait(false);
            return result.IsFailure ? Result.Fail<K>(result.Error) : await func(result.Value).ConfigureAwait(false);
        }

        public static async Task<Result<K>> OnSuccess<T, K>(this Task<Result<T>> task, Func<T, Result<K>> func)
        {
            var result = await task.ConfigureAwait(false);
            return result.IsFailure ? Result.Fail<K>(result.Error) : func(result.Value);
        }

        public static async Task<Result<K>> OnSuccess<T, K>(this Task<Result<T>> task, Func<T, K> func)
        {
            var result = await task.ConfigureAwait(false);
            return result.IsFailure ? Result.Fail<K>(result.Error) : Result.Ok(func(result.Value));
        }

        public static async Task<Result<T>> OnSuccess<T>(this Task<Result<T>> task, Action<T> action)
        {
            var result = await task.ConfigureAwait(false);
            if (result.IsSuccess)
            {
                action(result.Value);
            }

            return result;
        }

        public static async Task<Result<T>> OnFailure<T>(this Task<Result<T>> task, Action action)
        {
            var result = await task.ConfigureAwait(false);
            if (result.IsFailure)
            {
                action();
            }

            return result;
        }

        public static async Task<Result<T>> Ensure<T>(this Task<Result<T>> task, Func<T, bool> predicate, string error)
        {
            var result = await task.ConfigureAwait(false);
            return result.IsSuccess && !predicate(result.Value) ? Result.Fail<T>(error) : result;
        }
    }
}
