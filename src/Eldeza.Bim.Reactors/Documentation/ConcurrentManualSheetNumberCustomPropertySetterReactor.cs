/*
 * Gives the Number field of each main-set sheet and main-set document family, met in views of
 * documentation sets, a ManualSheetNumberPropertyInstanceValueSetter. The constructor resolves
 * both number field ids once. Subscribe hooks two router chains, one per family type, and each
 * family they report goes through SetManualSheetNumberValueSetter, which registers the setter with
 * the provider.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Services;

namespace Eldeza.Bim.Reactors.Documentation;
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class
    ConcurrentManualSheetNumberCustomPropertySetterReactor : IConcurrentRepositoryDescriptionRouterSubscriber
{
    public ConcurrentManualSheetNumberCustomPropertySetterReactor(
        IConcurrentCustomPropertyInstanceValueSetterProvider valueSetterProvider,
        IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
    {
        // Both dependencies are checked before any field is assigned, so a null argument leaves no
        // partly built reactor.
        Guard.ThrowIf.Argument.IsNull(valueSetterProvider, nameof(valueSetterProvider));
        Guard.ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));
        _valueSetterProvider = valueSetterProvider;
        // Both field ids are computed here once and reused on every router callback.
        _mainSetSheetNumberFieldId =
            fieldIdProvider.FromPredefinedFacade<IMainSetSheet, string>(sheet => sheet.Number);
        _mainSetDocumentNumberFieldId =
            fieldIdProvider.FromPredefinedFacade<IMainSetDocument, string>(
                document => document.Number);
    }

    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        // The guard returns the router, so the first chain starts on it directly.
        Guard.ThrowIf.Argument.IsNull(router, nameof(router))
            .ForProducts<IDocumentationSetDescription>()
            .ForViews<IAnyViewDescription>()
            .ForFamilies<IMainSetSheet>()
            .Do((id, _) => SetManualSheetNumberValueSetter(id, _mainSetSheetNumberFieldId));
        // No second guard is needed, because the check above would already have thrown.
        router.ForProducts<IDocumentationSetDescription>()
            .ForViews<IAnyViewDescription>()
            .ForFamilies<IMainSetDocument>()
            .Do((id, _) => SetManualSheetNumberValueSetter(id, _mainSetDocumentNumberFieldId));
    }

    private void SetManualSheetNumberValueSetter(FamilyId familyId, DataValueFieldId numberFieldId)
    {
        // The key pairs family and field, so each family gets its own setter, which also receives
        // the family id.
        _valueSetterProvider.SetCustomValueSetter(
            new InstanceFieldId(familyId, numberFieldId),
            new ManualSheetNumberPropertyInstanceValueSetter(familyId));
    }
}
