/*
 * Picks a block name not yet present in a block table. The desired name is first repaired by the
 * database, then suffixed with an increasing number in parentheses until it is unused.
 */
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadExportToDwg.Commands.ExportInfrastructure;

internal static class FreeBlockName
{
    /// <summary>
    /// The first alternative name is "(2)", so the unsuffixed name counts as the first.
    /// </summary>
    private const int FirstSuffixNumber = 2;

    public static string Find(CadDatabaseCookie database, IDbBlockTable blockTable, string desiredBlockName)
    {
        Guard.ThrowIf.Argument.IsNull(database);
        Guard.ThrowIf.Argument.IsNull(blockTable);
        Guard.ThrowIf.Argument.IsNull(desiredBlockName);

        string desiredName = database.RepairSymbolName(desiredBlockName);
        string name = desiredName;

        var suffixNumber = FirstSuffixNumber;

        // For "Plan" with "Plan" and "Plan (2)" taken, this tries "Plan (2)", then returns "Plan
        // (3)". The suffix is added to the repaired name.
        while (blockTable.Has(name))
        {
            name = WithSuffix(desiredName, suffixNumber);
            suffixNumber++;
        }

        return name;
    }

    private static string WithSuffix(string name, int number) => $"{name} ({number})";
}
