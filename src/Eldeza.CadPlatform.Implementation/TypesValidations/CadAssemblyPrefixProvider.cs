/*
 * Holds Prefix as a const, so its value is compiled into every caller.
 */
namespace Eldeza.CadPlatform.Implementation.TypesValidations;

internal static class CadAssemblyPrefixProvider
{
    public const string Prefix = "Eldeza.Cad";
}
