/*
 * Turns a CAD selection set into a ConstantSet of product instance ids. Both construction menu
 * commands use it before acting on the ids.
 */
using Eldeza.CadViewDocuments;
using Eldeza.CadCommands.Utils;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.CadConstructions.CadIntegration.ConstructionsMenu;

internal static class SelectedProductInstanceIds
{
    internal static ConstantSet<ProductInstanceId> Collect(OpenCadObjectService openCadObjectService, SelectionSet selectionSet)
    {
        // The item count is only a starting capacity, because one item can give several
        // representations or none.
        var builder = ConstantSet.CreateBuilder<ProductInstanceId>(selectionSet.Items.Count);
        foreach (var selectionItem in selectionSet.Items)
        {
            // Items that give no ProductInstanceViewRepresentation are skipped without notice, so
            // the result can be empty.
            if (!SelectionUtils.TryGetViewRepresentationsFromSelectionItem<ProductInstanceViewRepresentation>(openCadObjectService, selectionItem, out var viewRepresentations))
                continue;

            foreach (var representation in viewRepresentations)
                builder.Add(representation.Id.GetProductInstanceId());
        }

        return builder.MoveToConstant();
    }
}
