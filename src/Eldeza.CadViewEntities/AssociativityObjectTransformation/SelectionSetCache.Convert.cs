using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Cookies;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadViewEntities.AssociativityObjectTransformation;

internal sealed partial class SelectionSetCache
{
    /// <summary>
    /// The instance or family ids of the selected view entities the view's object id map knows. The result may be
    /// cached only when every selected entity opened and was known: an entity not yet mapped (its view still being
    /// drawn) is looked up again on the next call.
    /// </summary>
    private ConstantList<ProductInstanceOrFamilyId> ConvertSelectionSet(OpenCadObjectService openService, out bool cache)
    {
        Guard.ThrowIf.Argument.IsNull(openService);

        var selectedUniqueInstances = ConstantList.CreateBuilder<ProductInstanceOrFamilyId>(_selectionSetIds.Count);
        cache = true;
        foreach (var objectId in _selectionSetIds)
        {
            if (!openService.TryOpen<SpaceRigidViewEntity>(objectId, OpenMode.ForRead, out var entity))
            {
                cache = false;
                continue;
            }

            using (entity.ToCookie())
            {
                cache &= TryHandleEntity(entity, selectedUniqueInstances);
            }
        }

        return selectedUniqueInstances.MoveToConstant();
    }
}
