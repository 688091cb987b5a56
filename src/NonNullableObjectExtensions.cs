/*
 * Entry points for building NonNullValue wrappers from a typed value, from an object of unknown
 * type, or from any NonNullable implementation. Every path passes a reference through the
 * NonNullValue constructor, which rejects null.
 */
using System;
using Conditions;

namespace Lantenix.Common.NonNullable
{
    [System.Diagnostics.DebuggerStepThrough]
    public static class NonNullableObjectExtensions
    {
        public static NonNullValue<T> As<T>(this NonNullable<T> nonNullable) => nonNullable.Value.AsNonNullable();

        /// <summary>
        /// Designed to call for example "false".AsNonNullable<bool>, or 43.AsNonNullable<int>. This converts it into their Non Nullable counterparts
        /// </summary>
        public static NonNullValue<T> AsNonNullable<T>(this T value) => value.ToNonNullable();
        /// <summary>
        /// The cast throws InvalidCastException when value is not a T.
        /// </summary>
        public static NonNullValue<T> FromUnknown<T>(this object value) => new NonNullValue<T>((T)value);
        public static NonNullValue<T> ToNonNullable<T>(this T value) => new NonNullValue<T>(value);

        public static NonNullValue<T> Ensure<T>(this T? value) where T : class =>
            value == null ? throw new ArgumentNullException(nameof(value), $"_<{typeof(T).GetFriendlyName()}> does not except null values") : value.ToNonNullable();

        public static NonNullValue<T> FromUnknownNonNullable<T>(this object value)
        {
            // Rejects anything that does not implement NonNullable<T> before the cast below.
            Condition.Requires(value).IsOfType(typeof(NonNullable<T>));

            return ((NonNullable<T>)value).As();
        }
    }
}
