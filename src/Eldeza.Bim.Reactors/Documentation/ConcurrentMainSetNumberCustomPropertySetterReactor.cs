/*
 * Installs custom value setters for the number fields of main-set sheets and documents, once per
 * project lifetime scope. The constructor resolves three field ids from predefined facade
 * selectors and keeps them for later calls. Subscribe registers two router handlers for
 * documentation-set products in any view, one for sheet families and one for document families.
 * Each handler receives a family id and registers setters with the provider, each keyed by an
 * InstanceFieldId made of that family id and a stored field id. Sheets get a number setter and a
 * page-number setter, while documents get only a number setter.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Services;
using Eldeza.Documentation.StampValueSources.PropertyValueSetters;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Bim.Reactors.Documentation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentMainSetNumberCustomPropertySetterReactor : IConcurrentRepositoryDescriptionRouterSubscriber
{
    public ConcurrentMainSetNumberCustomPropertySetterReactor(
        IConcurrentCustomPropertyInstanceValueSetterProvider valueSetterProvider,
        IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
    {
        Guard.ThrowIf.Argument.IsNull(valueSetterProvider);
        Guard.ThrowIf.Argument.IsNull(fieldIdProvider);

        _valueSetterProvider = valueSetterProvider;
        // Each selector names a string property of the facade, and the id it yields is reused for
        // every family the router later reports.
        _mainSetSheetNumberFieldId = fieldIdProvider.FromPredefinedFacade<IMainSetSheet, string>(sheet => sheet.Number);
        _mainSetSheetPageNumberFieldId = fieldIdProvider.FromPredefinedFacade<IMainSetSheet, string>(sheet => sheet.PageNumber);
        _mainSetDocumentNumberFieldId = fieldIdProvider.FromPredefinedFacade<IMainSetDocument, string>(document => document.Number);
    }

    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);
        router.ForProducts<IDocumentationSetDescription>()
            .ForViews<IAnyViewDescription>
            ()
            .ForFamilies<IMainSetSheet>().Do((id, _) => SetMainSetSheetValueSetters(id));
        router.ForProducts<IDocumentationSetDescription>()
            .ForViews<IAnyViewDescription>()
            .ForFamilies<IMainSetDocument>().Do((id, _) => SetMainSetDocumentValueSetters(id));
    }

    private void SetMainSetSheetValueSetters(FamilyId sheetId)
    {
        SetManualSheetOrDocumentNumberValueSetter(sheetId, _mainSetSheetNumberFieldId);
        // The page number uses a distinct field id under the same sheet, so it gets its own entry
        // beside the number setter.
        _valueSetterProvider.SetCustomValueSetter(new InstanceFieldId(sheetId, _mainSetSheetPageNumberFieldId),
            new ManualMainSetSheetPageNumberPropertyInstanceValueSetter(sheetId));
    }

    private void SetMainSetDocumentValueSetters(FamilyId documentId)
    {
        SetManualSheetOrDocumentNumberValueSetter(documentId, _mainSetDocumentNumberFieldId);
    }

    /// <summary>
    /// Sheets and documents share this helper, so both get the same manual number setter type and
    /// differ only in which field id is passed.
    /// </summary>
    private void SetManualSheetOrDocumentNumberValueSetter(FamilyId familyId, DataValueFieldId numberFieldId)
    {
        _valueSetterProvider.SetCustomValueSetter(new InstanceFieldId(familyId, numberFieldId),
            new ManualSheetOrDocumentNumberPropertyInstanceValueSetter(familyId));
    }
}
