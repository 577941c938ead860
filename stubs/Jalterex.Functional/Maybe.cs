// Stand-in for the maker's Functional library: only the members this project calls.
using System;

namespace Jalterex.Functional
{
    /// <summary>
    /// A value or none. The default value is none.
    /// </summary>
    public struct Maybe<T>
    {
        private readonly T _value;

        private Maybe(T value)
        {
            _value = value;
            HasValue = value != null;
        }

        public bool HasValue { get; }

        public bool HasNoValue => !HasValue;

        public T Value => HasValue ? _value : throw new InvalidOperationException("Maybe has no value.");

        public static Maybe<T> None => default;

        public static implicit operator Maybe<T>(T value) => new Maybe<T>(value);
    }
}
