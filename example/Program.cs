/*
 * The library's one short example: wraps a few values, reads them back, converts one, wraps a
 * sequence and takes its first item, and shows a null being rejected.
 */
using System;
using Lantenix.Common.NonNullable;

namespace Example
{
    internal static class Program
    {
        private static void Main()
        {
            NonNullValue<string> name = "Ada".AsNonNullable();
            string text = name;
            Console.WriteLine($"Wrapped and read back: {text}");

            var answer = "42".AsNonNullable().Convert<int>();
            Console.WriteLine($"Converted \"42\" to int and doubled: {answer.Value * 2}");

            var words = new[] { "alpha", "beta", "gamma" }.AsNonNullableForAll();
            Console.WriteLine($"Wrapped {words.Value.Count} words, first: {words.Value.FirstOrDefault()}, first with 'b': {words.Value.FirstOrDefault(w => w.Value.StartsWith('b'))}");

            try
            {
                ((string?)null).Ensure();
            }
            catch (ArgumentNullException e)
            {
                Console.WriteLine($"Rejected null: {e.Message}");
            }
        }
    }
}
