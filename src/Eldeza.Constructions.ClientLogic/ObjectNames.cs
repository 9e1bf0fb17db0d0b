/*
 * Replaces an empty or whitespace-only name with the Untitled resource string; a null name throws.
 */
using Eldeza.Constructions.ClientLogic.Resources;

namespace Eldeza.Constructions.ClientLogic;

public static class ObjectNames
{
    public static string OrUntitled(this string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);

        return string.IsNullOrWhiteSpace(name) ? Strings.Untitled : name;
    }
}
