/*
 * Formats a counted noun by passing the count and the forms name to the shared helper along with
 * these resources and their culture.
 */
namespace Eldeza.Constructions.ClientLogic.Resources;

internal static class StringsCountedNouns
{
    internal static string Format(int count, string formsName)
    {
        Guard.ThrowIf.Argument.IsNull(formsName);
        return Eldeza.Utils.CountedNouns.Format(count, formsName, Strings.ResourceManager,
            typeof(Strings).Assembly, Strings.Culture);
    }
}
