/*
 * Contract for a component that holds a changeable set of command builders and produces grouped
 * menu commands for a CAD selection set, given an object-opening service and document parameters.
 */
using System.Collections.Generic;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadContextMenu;

public interface IConcurrentMenuBuilder
{
    IReadOnlyList<GroupedMenuCommand> GetSupportedContextMenuCommands(OpenCadObjectService openService,
        SelectionSet selectionSet, MenuCommandDocumentParameters parameters);
    void AddBuilders(IEnumerable<ICommandBuilder> commandBuilders);
    void RemoveBuilders(IEnumerable<ICommandBuilder> commandBuilders);
}
