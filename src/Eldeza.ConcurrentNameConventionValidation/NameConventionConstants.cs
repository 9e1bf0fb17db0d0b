/*
 * Name prefixes that the validators test with case-sensitive ordinal StartsWith.
 */
namespace Eldeza.ConcurrentNameConventionValidation;

internal static class NameConventionConstants
{
    internal const string ClassPrefix = "Concurrent";
    internal const string InterfacePrefix = "IConcurrent";
}
