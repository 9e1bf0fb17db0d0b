/*
 * Exposes one public constant string, "Eldeza.", as a compile-time value.
 */
namespace Eldeza.Core.Container
{
    public static class AssemblyPrefixProvider
    {
        public const string Prefix = "Eldeza.";
    }
}
