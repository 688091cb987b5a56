/*
 * Renders type names for error messages, with generic arguments spelled out.
 */
using System.Linq;

namespace Lantenix.Common.NonNullable
{
    internal static class TypeExtensions
    {
        internal static string GetFriendlyName(this System.Type type)
        {
            if (!type.IsGenericType) return type.Name;

            // For example, Dictionary<string, int> has the Name Dictionary`2, which becomes
            // Dictionary<String, Int32>, with each argument named recursively.
            var nameWithoutGeneric = type.Name.Split('`')[0];
            var genericParameters = type.GetGenericArguments().Select(GetFriendlyName);

            return $"{nameWithoutGeneric}<{string.Join(", ", genericParameters)}>";
        }
    }
}
