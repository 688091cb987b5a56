/*
 * One test for each job of the library: wrap, read back, convert, compare, ensure, cast from an
 * unknown object, take any NonNullable, wrap sequences and take their first item, each with the
 * rules and error paths that the job rests on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Lantenix.Common.NonNullable.Tests
{
    /// <summary>
    /// Groups xUnit facts that each build their own values and share no state or setup, so they run
    /// alone and in any order. Each fact first checks the normal result through the public
    /// extension methods and then the failure, asserting the exception type and, on null rejection
    /// and on reading a default, the message prefix. Those prefixes fix the format of the error
    /// text as well as the throw.
    /// </summary>
    public class NonNullableTests
    {
        [Fact]
        public void Wrap_HoldsTheValue_AndRejectsNullNamingTheType()
        {
            Assert.Equal("a", "a".AsNonNullable().Value);

            // The null-forgiving operator lets a real null reach AsNonNullable at run time; the
            // message must begin with an underscore and the type name in angle brackets.
            var plain = Assert.Throws<ArgumentNullException>(() => ((string)null!).AsNonNullable());
            Assert.StartsWith("_<String> ", plain.Message);
            // Nested generic arguments are expected spelled out in full, e.g. Dictionary<String,
            // List<Int32>>, not as the bare type name.
            var generic = Assert.Throws<ArgumentNullException>(() => new NonNullValue<Dictionary<string, List<int>>>(null!));
            Assert.StartsWith("_<Dictionary<String, List<Int32>>> ", generic.Message);
        }

        [Fact]
        public void ReadBack_GivesTheValue_AndADefaultOfAReferenceTypeThrows()
        {
            var wrapped = "a".AsNonNullable();
            // Assigning to a string relies on the implicit conversion out of the wrapper.
            string unwrapped = wrapped;
            Assert.Equal("a", unwrapped);
            Assert.Equal("42", 42.AsNonNullable().ToString());

            // A default wrapper of a reference type holds no value, so reading Value throws, and
            // the message names the wrapper type.
            var error = Assert.Throws<InvalidOperationException>(() => default(NonNullValue<string>).Value);
            Assert.StartsWith("NonNullValue<String>.Value ", error.Message);
            // For int the default holds 0, which reads back without an error.
            Assert.Equal(0, default(NonNullValue<int>).Value);
        }

        [Fact]
        public void Convert_ChangesConvertibleValues_AndCastsOthers()
        {
            // String "42" is turned into the int 42 by Convert.
            Assert.Equal(42, "42".AsNonNullable().Convert<int>().Value);

            var list = new List<int> { 1 };
            // List<int> is cast rather than changed, so the same instance comes back as
            // IEnumerable<int>, and a cast to string fails.
            Assert.Same(list, list.AsNonNullable().Convert<IEnumerable<int>>().Value);
            Assert.Throws<InvalidCastException>(() => list.AsNonNullable().Convert<string>());
        }

        [Fact]
        public void Compare_ByValue_WhereOnlyTheOperatorsThrowOnADefault()
        {
            var a = "a".AsNonNullable();
            // A separately built string with equal content proves that comparison is by value, not
            // by reference.
            var same = new string('a', 1).AsNonNullable();
            Assert.True(a.Equals(same));
            Assert.True(a.Equals((object)same));
            // A plain string is no wrapper, so Equals is false even with equal content.
            Assert.False(a.Equals((object)"a"));
            Assert.False(a.Equals(null));
            Assert.Equal(a.GetHashCode(), same.GetHashCode());
            Assert.True(a == same);
            Assert.True(a != "b".AsNonNullable());

            // Equals and Equals(object) handle a default instance without throwing; only == and !=
            // throw on it.
            var empty = default(NonNullValue<string>);
            Assert.True(empty.Equals(empty));
            Assert.False(empty.Equals(a));
            Assert.Throws<InvalidOperationException>(() => empty == a);
            Assert.Throws<InvalidOperationException>(() => a != empty);
        }

        [Fact]
        public void Ensure_WrapsAReference_AndRejectsNull()
        {
            string? present = "a";
            Assert.Equal("a", present.Ensure().Value);
            var error = Assert.Throws<ArgumentNullException>(() => ((List<int>?)null).Ensure());
            Assert.StartsWith("_<List<Int32>> ", error.Message);
        }

        [Fact]
        public void FromUnknown_CastsTheObject_AndRejectsOtherTypesAndNull()
        {
            Assert.Equal("a", ((object)"a").FromUnknown<string>().Value);
            Assert.Throws<InvalidCastException>(() => ((object)1).FromUnknown<string>());
            // A null object gives ArgumentNullException, not InvalidCastException.
            Assert.Throws<ArgumentNullException>(() => ((object)null!).FromUnknown<string>());
        }

        [Fact]
        public void FromAnyNonNullable_IsCovariant_AndRejectsWhatIsNoNonNullable()
        {
            // This assignment compiles only because NonNullable is covariant in its type argument.
            NonNullable<object> covariant = "a".AsNonNullable();
            Assert.Equal("a", covariant.As().Value);

            object boxed = "a".AsNonNullable();
            Assert.Equal("a", boxed.FromUnknownNonNullable<string>().Value);
            // The same boxed string wrapper also reads as a wrapper of object.
            Assert.Equal("a", boxed.FromUnknownNonNullable<object>().Value);
            Assert.Throws<ArgumentException>(() => ((object)"a").FromUnknownNonNullable<string>());
            // A plain value and null both fail with ArgumentException, as the Condition type check
            // rejects null too.
            Assert.Throws<ArgumentException>(() => ((object)null!).FromUnknownNonNullable<string>());
        }

        [Fact]
        public void Sequences_AreWrappedItemByItem_AndUnwrappedBack()
        {
            IReadOnlyCollection<string> words = new List<string> { "a", "b" };
            var wrapped = words.AsNonNullableForAll();
            Assert.Equal(new[] { "a", "b" }, wrapped.UnwrapAll());

            // Three sources are covered: a plain collection, items already wrapped, and a lazy
            // enumerable.
            var fromWrapped = new[] { 1, 2 }.Select(i => i.AsNonNullable()).AsNonNullableForAll();
            Assert.Equal(new[] { 1, 2 }, fromWrapped.Value.Select(i => i.Value));

            var fromEnumerable = words.Where(_ => true).AsNonNullableForAll();
            Assert.Equal(new[] { "a", "b" }, fromEnumerable.Value.Select(w => w.Value));

            IReadOnlyCollection<string> withNull = new List<string> { "a", null! };
            // One null item makes wrapping fail on both the collection and the enumerable path.
            Assert.Throws<ArgumentNullException>(() => withNull.AsNonNullableForAll());
            Assert.Throws<ArgumentNullException>(() => withNull.Where(_ => true).AsNonNullableForAll());
        }

        [Fact]
        public void FirstOrDefault_UnwrapsTheFirstMatch_OrGivesTheDefault()
        {
            var numbers = new[] { 1.AsNonNullable(), 2.AsNonNullable() };
            var none = new NonNullValue<int>[0];
            Assert.Equal(1, numbers.FirstOrDefaultValue());
            // An empty source gives default(int), 0.
            Assert.Equal(0, none.FirstOrDefaultValue());
            Assert.Equal(2, numbers.FirstOrDefaultValue(n => n.Value > 1));
            Assert.Equal(0, numbers.FirstOrDefaultValue(n => n.Value > 2));

            var words = new[] { "a".AsNonNullable(), "b".AsNonNullable() };
            var noWords = new NonNullValue<string>[0];
            Assert.Equal("a", words.FirstOrDefault());
            // For strings the unwrapped result is null when the source is empty or nothing
            // matches.
            Assert.Null(noWords.FirstOrDefault());
            Assert.Equal("b", words.FirstOrDefault(w => w.Value == "b"));
            Assert.Null(words.FirstOrDefault(w => w.Value == "c"));
        }
    }
}
