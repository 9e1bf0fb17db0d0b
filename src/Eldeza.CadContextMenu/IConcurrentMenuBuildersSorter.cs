/*
 * Contract that orders a read-only, string-keyed dictionary of command builders into a list of
 * grouped builders.
 */
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;

namespace Eldeza.CadContextMenu;

internal interface IConcurrentMenuBuildersSorter
{
    IReadOnlyList<GroupedCommandBuilder> Sort(ReadOnlyDictionary<string, ICommandBuilder> items);
}
