/*
 * Lifts whole sequences into NonNullValue wrappers and back, and takes a first element with a
 * default instead of throwing. Wrapping goes item by item through AsNonNullable, so every element
 * and the resulting array are null-checked.
 */
using System.Collections.Generic;
using System.Linq;

namespace Lantenix.Common.NonNullable
{
    public static class NonNullableCollectionExtensions
    {
        /// <summary>
        /// ToArray runs every item through the NonNullValue constructor now, so the first null
        /// element throws ArgumentNullException at this call rather than on a later enumeration.
        /// </summary>
        public static NonNullValue<IReadOnlyCollection<NonNullValue<T>>> AsNonNullableForAll<T>(this IReadOnlyCollection<T> collection)
            => collection.Select(item => item.AsNonNullable()).ToArray().AsNonNullable<IReadOnlyCollection<NonNullValue<T>>>();

        public static NonNullValue<IReadOnlyCollection<NonNullValue<T>>> AsNonNullableForAll<T>(this IEnumerable<NonNullValue<T>> collection)
            => collection.ToArray().AsNonNullable<IReadOnlyCollection<NonNullValue<T>>>();

        /// <summary>
        /// Same as the read-only overload but typed as IEnumerable; the wrapped result is still an
        /// array.
        /// </summary>
        public static NonNullValue<IEnumerable<NonNullValue<T>>> AsNonNullableForAll<T>(this IEnumerable<T> collection)
            => collection.Select(item => item.AsNonNullable()).ToArray().AsNonNullable<IEnumerable<NonNullValue<T>>>();

        public static IReadOnlyCollection<T> UnwrapAll<T>(this NonNullValue<IReadOnlyCollection<NonNullValue<T>>> collection) where T : class
            => collection.Value.Select(item => item.Value).ToArray();

        /// <summary>
        /// Empty input gives default(T), for example 0 for int; otherwise the first element is
        /// unwrapped through the implicit conversion to T.
        /// </summary>
        public static T FirstOrDefaultValue<T>(this IEnumerable<NonNullValue<T>> collection) where T : struct
            => !collection.Any()
                ? default
                : (T)collection.First();

        public static T? FirstOrDefault<T>(this IEnumerable<NonNullValue<T>> collection) where T : class
            => !collection.Any() ? null : (T?)collection.First();

        public static T FirstOrDefaultValue<T>(this IEnumerable<NonNullValue<T>> collection, System.Func<NonNullValue<T>, bool> predicate) where T : struct
            => !collection.Any(predicate)
                ? default
                : (T)collection.First(predicate);

        /// <summary>
        /// With no matching element this returns null; otherwise it returns the first match
        /// unwrapped.
        /// </summary>
        public static T? FirstOrDefault<T>(this IEnumerable<NonNullValue<T>> collection, System.Func<NonNullValue<T>, bool> predicate) where T : class
            => !collection.Any(predicate)
                ? null
                : (T?)collection.First(predicate);

    }
}
