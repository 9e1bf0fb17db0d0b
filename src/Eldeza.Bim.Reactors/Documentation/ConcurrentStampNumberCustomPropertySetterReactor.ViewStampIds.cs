/*
 * Installs custom sheet-number and page-number setters for every stamp on each sheet view with
 * stamps inside a documentation set. Subscribe reduces each view to a lightweight ViewStampIds
 * holding three things: the sheet's family id, a subtype derived from the sheet's actual family
 * type, and the set of stamp family ids. SetValueSetters then picks numbering rules from that
 * subtype and registers two setters per stamp, both built with the sheet's family id and the
 * stamp's own id.
 */
namespace Eldeza.Bim.Reactors.Documentation;

using System.Linq.Expressions;
using ModelsRepository.BasicData.Documentation;
using Bim.Descriptions;
using Core.Container.LifetimeScopes;
using Core.Container.Attributes;
using ModelsRepository.DataProvider;
using DescriptionRouters;
using DescriptionRouters.DescriptionRouters;
using Functional;
using ModelsRepository.ObjectsProperties;
using ModelsRepository.Services;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.Set;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentStampNumberCustomPropertySetterReactor :
    IConcurrentRepositoryDescriptionRouterSubscriber
{
    public ConcurrentStampNumberCustomPropertySetterReactor(
        IConcurrentCustomPropertyInstanceValueSetterProvider valueSetterProvider,
        IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
    {
        Guard.ThrowIf.Argument.IsNull(valueSetterProvider);
        Guard.ThrowIf.Argument.IsNull(fieldIdProvider);

        _valueSetterProvider = valueSetterProvider;
        // Both facade field ids are resolved once here and reused for every stamp; the ! only
        // silences nullable warnings inside the expression.
        _sheetNumberFieldId = fieldIdProvider.FromPredefinedFacade(
            (IStamp stamp) => stamp.SheetNumber!);
        _pageNumberFieldId = fieldIdProvider.FromPredefinedFacade(
            (IStamp stamp) => stamp.PageNumber!);
    }

    public void Subscribe(
        IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);

        router.ForProducts<IDocumentationSetDescription>()
            .ForViews<ISheetWithStampsDescription>()
            .SelectLightweight(
                data => ToStampIds(data.Item2))
            .Do(SetValueSetters);
    }

    private static ViewStampIds ToStampIds(ISheetWithStampsDescription view)
    {
        // Collecting into a set means stamps that share a family id become one entry, so they
        // receive their setters only once; the result of Add is discarded.
        var builder = ConstantSet.CreateBuilder<FamilyId>(
            view.Stamps.Count);
        foreach (var stamp in view.Stamps)
        {
            _ = builder.Add(stamp.FamilyId);
        }
        return new ViewStampIds(
            view.DocumentationSheetPresence.Id,
            DocumentationSubtypes.FromFamilyType(
                view.DocumentationSheetPresence.ActualFamilyType),
            builder.MoveToConstant());
    }

    private void SetValueSetters(ViewStampIds view)
    {
        // The rules are chosen once per view and then shared by all of that sheet's stamps.
        var numberingRules = ViewNumberingRules.FromSubtype(view.Subtype);
        foreach (var stampId in view.StampIds)
        {
            _valueSetterProvider.SetCustomValueSetter(
                new InstanceFieldId(stampId, _sheetNumberFieldId),
                numberingRules.CreateSheetNumberSetter(view.FamilyId, stampId));
            _valueSetterProvider.SetCustomValueSetter(
                new InstanceFieldId(stampId, _pageNumberFieldId),
                numberingRules.CreatePageNumberSetter(view.FamilyId, stampId));
        }
    }
}
