// Stand-in for the maker's Functional library: only the members this project calls.
using System;
using log4net;

namespace Jalterex.Functional
{
    /// <summary>
    /// Success, or failure with an error text. The default value is a failure.
    /// </summary>
    public struct Result
    {
        private readonly string _error;

        private Result(bool isSuccess, string error)
        {
            IsSuccess = isSuccess;
            _error = error;
        }

        public bool IsSuccess { get; }

        public bool IsFailure => !IsSuccess;

        public string Error => IsSuccess ? throw new InvalidOperationException("A successful result has no error.") : _error ?? "No result";

        public static Result Ok() => new Result(true, null);

        public static Result Fail(string error) => new Result(false, error);

        public static Result<T> Ok<T>(T value) => new Result<T>(true, value, null);

        public static Result<T> Fail<T>(string error) => new Result<T>(false, default, error);

        public static Result<T> Fail<T>(string error, ILog log)
        {
            log?.Error(error);
            return Fail<T>(error);
        }
    }

    /// <summary>
    /// A value on success, an error text on failure. The default value is a failure.
    /// </summary>
    public struct Result<T>
    {
        private readonly T _value;
        private readonly string _error;

        internal Result(bool isSuccess, T value, string error)
        {
            IsSuccess = isSuccess;
            _value = value;
            _error = error;
        }

        public bool IsSuccess { get; }

        public bool IsFailure => !IsSuccess;

        public T Value => IsSuccess ? _value : throw new InvalidOperationException("A failed result has no value: " + Error);

        public string Error => IsSuccess ? throw new InvalidOperationException("A successful result has no error.") : _error ?? "No result";

        public static implicit operator Result(Result<T> result) => result.IsSuccess ? Result.Ok() : Result.Fail(result.Error);
    }
}
