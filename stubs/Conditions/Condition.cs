/*
 * A stand-in for the Conditions package, which the NuGet copy here does not serve. It holds only
 * what the library calls: Condition.Requires(value).IsOfType(type), which throws
 * ArgumentException when the value, null included, is not an instance of type.
 */
using System;

namespace Conditions
{
    public static class Condition
    {
        public static Validator<T> Requires<T>(T value) => new Validator<T>(value);
    }

    public sealed class Validator<T>
    {
        private readonly T _value;

        public Validator(T value) => _value = value;

        public Validator<T> IsOfType(Type type) => type.IsInstanceOfType(_value)
            ? this
            : throw new ArgumentException($"value should be of type {type}.", "value");
    }
}
