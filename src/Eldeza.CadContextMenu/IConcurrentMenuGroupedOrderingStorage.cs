/*
 * Contract to load and save grouped ordering entries as a list, and to report whether a backing
 * file exists.
 */
using System.Collections.Generic;

namespace Eldeza.CadContextMenu;

internal interface IConcurrentMenuGroupedOrderingStorage
{
    IReadOnlyList<MenuGroupedOrderingEntry> LoadEntries();
    void SaveEntries(IReadOnlyList<MenuGroupedOrderingEntry> entries);

    bool IsFileExists();
}
