/*
 * A struct wrapper holds a value that must not be null and implements the covariant NonNullable
 * interface. The constructor rejects null, and the Value getter guards the one gap left, a
 * default-constructed struct.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Lantenix.Common.NonNullable
{
    [System.Diagnostics.DebuggerStepThrough]
    public struct NonNullValue<T> : NonNullable<T>
    {
        private readonly T _value;
        /// <summary>
        /// Designed to call for example "false".AsNonNullable<bool>, or 43.AsNonNullable<int>. This converts it into their Non Nullable counterparts
        /// </summary>
        public NonNullValue(T value) => _value = value == null ? throw new ArgumentNullException(nameof(value), $"_<{typeof(T).GetFriendlyName()}> does not except null values") : value;
        /// <summary>
        /// IConvertible values go through Convert.ChangeType, so a NonNullValue&lt;string&gt; of
        /// "42" converted to int yields 42; other values are only cast.
        /// </summary>
        public NonNullValue<TCast> Convert<TCast>() => ((TCast)(_value is IConvertible ? System.Convert.ChangeType(_value, typeof(TCast)) : Value)).AsNonNullable();
        public bool Equals(NonNullValue<T> other) => EqualityComparer<T>.Default.Equals(_value, other._value);
        public override bool Equals(object obj) => obj is NonNullValue<T> other && Equals(other);
        public override int GetHashCode() => EqualityComparer<T>.Default.GetHashCode(_value);
        public override string ToString() => Value.ToString();
        /// <summary>
        /// Unlike Equals, these operators compare through Value, so they throw on a default
        /// instance.
        /// </summary>
        public static bool operator ==(NonNullValue<T> x, NonNullValue<T> y) => Equals(x.Value, y.Value);
        public static implicit operator T(NonNullValue<T> nonNullable) => nonNullable.Value;
        public static bool operator !=(NonNullValue<T> x, NonNullValue<T> y) => !Equals(x.Value, y.Value);

        public T Value
        {
            [return: NotNull]
            get
            {
                // A default NonNullValue of a reference type holds null and throws here; for a
                // value type it holds default(T), such as 0.
                return _value ?? throw new InvalidOperationException(
                    $"{GetType().GetFriendlyName()}.Value should never be null. But with a struct is not possible to override the default constructor, which is called by creation of arrays or with reflection");
            }
        }
    }

    public interface NonNullable<out T>
    {
        T Value { get; }
    }
}
