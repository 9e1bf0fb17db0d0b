/*
 * Loads, saves and deletes the file that holds the IFC model info entries.
 */
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

internal interface IIfcModelInfoEntriesStorage
{
    ReadOnlyList<IfcModelInfoEntry> LoadEntriesFromFile();

    void SaveEntriesToFile(IEnumerable<IfcModelInfoEntry> entries);

    void DeleteFile();
}
