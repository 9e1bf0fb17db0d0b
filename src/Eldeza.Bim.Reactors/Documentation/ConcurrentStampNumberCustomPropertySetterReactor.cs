/*
 * For each sheet view with stamps, under a documentation set product, assigns custom setters for
 * the sheet number and page number of every stamp on it. Subscribe chains the router so that each
 * view is first reduced to a ViewStampRoles record. That record holds the view's family id, its
 * documentation subtype, and each stamp's role taken from its title block form. SetValueSetters
 * then picks numbering rules from the subtype and registers both setters per stamp.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Services;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;

namespace Eldeza.Bim.Reactors.Documentation;

/// <summary>
/// Реактор, назначающий штампам вычисляемые значения свойств,
/// выводимые из ролей штампов.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentStampNumberCustomPropertySetterReactor
    : IConcurrentRepositoryDescriptionRouterSubscriber
{
    public ConcurrentStampNumberCustomPropertySetterReactor(
        IConcurrentCustomPropertyInstanceValueSetterProvider valueSetterProvider,
        IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
    {
        Guard.ThrowIf.Argument.IsNull(valueSetterProvider);
        Guard.ThrowIf.Argument.IsNull(fieldIdProvider);
        _valueSetterProvider = valueSetterProvider;
        // Both field ids are resolved once from the stamp facade and reused for every stamp.
        _sheetNumberFieldId = fieldIdProvider.FromPredefinedFacade<IStamp, string>(stamp => stamp.SheetNumber);
        _pageNumberFieldId = fieldIdProvider.FromPredefinedFacade<IStamp, string>(stamp => stamp.PageNumber);
    }

    public void Subscribe(Eldeza.DescriptionRouters.DescriptionRouters.IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);
        router
            .ForProducts<IDocumentationSetDescription>()
            .ForViews<ISheetWithStampsDescription>()
            .SelectLightweight(data => ToStampRoles(data.Item2))
            .Do(SetValueSetters);
    }

    private static ViewStampRoles ToStampRoles(ISheetWithStampsDescription view)
    {
        // The dictionary is sized to the number of stamps, one entry per stamp family id.
        ConstantDictionary<FamilyId, StampRole>.Builder roleByStamp =
            ConstantDictionary.CreateBuilder<FamilyId, StampRole>(view.Stamps.Count);
        foreach (IStamp stamp in view.Stamps)
        {
            roleByStamp.Add(stamp.FamilyId, stamp.TitleBlockForm.GetRole());
        }

        return new ViewStampRoles(
            view.DocumentationSheetPresence.Id,
            DocumentationSubtypes.FromFamilyType(view.DocumentationSheetPresence.ActualFamilyType),
            roleByStamp.MoveToConstant());
    }

    private void SetValueSetters(ViewStampRoles view)
    {
        // Rules are chosen once per view and shared by all its stamps.
        ViewNumberingRules numberingRules = ViewNumberingRules.FromSubtype(view.Subtype);
        foreach ((FamilyId stampId, StampRole role) in view.RoleByStamp)
        {
            // Each stamp gets two setters, so a sheet with two stamps registers four. Only the
            // sheet number setter receives the stamp's role; both receive the view and stamp ids.
            _valueSetterProvider.SetCustomValueSetter(
                new InstanceFieldId(stampId, _sheetNumberFieldId),
                numberingRules.CreateSheetNumberSetter(view.ViewFamilyId, stampId, role));
            _valueSetterProvider.SetCustomValueSetter(
                new InstanceFieldId(stampId, _pageNumberFieldId),
                numberingRules.CreatePageNumberSetter(view.ViewFamilyId, stampId));
        }
    }
}
