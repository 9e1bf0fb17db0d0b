/*
 * Offers connection-point context-menu commands only when the selection is exactly one rigid space
 * entity. That entity's product instance data must contain at least one drawable family entry for
 * ISpaceConnectionPoint; otherwise the builder yields an empty sequence. Derived builders supply
 * the actual commands through GetContextMenuCommandsInternal.
 */
using Eldeza.CadContextMenu;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.CadProjectDemo.Commands;

internal abstract class ConnectionPointCommandBuilder : CommandBuilderForTopLevelObjectsOnly
{
    protected override IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal(
        SelectedCadObjectsCollection objects) =>
        Support(objects)
            ? GetContextMenuCommandsInternal()
            : Enumerable.Empty<MenuCommand>();

    private static bool Support(in SelectedCadObjectsCollection objects)
    {
        // The count test runs first, so First() is never reached on an empty selection; a
        // selection of two or more objects is also rejected.
        if (objects.CadDbObjects.Count() != 1 || objects.CadDbObjects.First() is not SpaceRigidViewEntity entity)
        {
            return false;
        }

        if (entity.RepresentationMediator?.ViewRepresentation is not ProductInstanceViewRepresentation representation)
        {
            return false;
        }

        bool isProductInstanceData = representation.ProductInstanceData.TryGetData(out IProductInstanceData? data);
        if (!isProductInstanceData)
        {
            return false;
        }

        // The null-forgiving operator relies on TryGetData having returned true above.
        return data!.DrawableFamiliesData.Any(f => f.IsEntryOfDrawableFamilyData<ISpaceConnectionPoint>());
    }

    protected abstract IEnumerable<MenuCommand> GetContextMenuCommandsInternal();
}
