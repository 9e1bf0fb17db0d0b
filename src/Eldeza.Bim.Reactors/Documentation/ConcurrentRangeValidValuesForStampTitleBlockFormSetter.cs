/*
 * Restricts which title block forms each stamp on a documentation sheet may take, based on the
 * sheet's subtype and the forms held by the sheet's other stamps. For every sheet view of a
 * documentation set, Subscribe projects the stamps into a ViewStampForms, which is the subtype
 * plus a family-id-to-form map. SetRangeValidValues then asks SheetStampRules for each stamp's
 * allowed forms and writes them to that stamp's TitleBlockForm field.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CommonValueObjects;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Services;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using System;
using System.Linq;

namespace Eldeza.Bim.Reactors.Documentation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRangeValidValuesForStampTitleBlockFormSetter : IConcurrentRepositoryDescriptionRouterSubscriber
{
    /// <summary>
    /// The TitleBlockForm field id is resolved once here and is later paired with each stamp's
    /// family id when writing.
    /// </summary>
    public ConcurrentRangeValidValuesForStampTitleBlockFormSetter(IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
                                                                  IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider)
    {
        ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider, nameof(familyFacadeFieldIdProvider));
        ThrowIf.Argument.IsNull(rangeValidValuesProvider, nameof(rangeValidValuesProvider));
        _rangeValidValuesProvider = rangeValidValuesProvider;
        _titleBlockFormFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade<IStamp, StampTitleBlockForm>(stamp => stamp.TitleBlockForm);
    }



    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        ThrowIf.Argument.IsNull(router, nameof(router));
        // Runs for each pair of documentation set product and sheet-with-stamps view. Item2 is the
        // sheet.
        router.ForProducts<IDocumentationSetDescription>().ForViews<ISheetWithStampsDescription>()
            .SelectLightweight(data => ToStampForms(data.Item2))
            .Do(SetRangeValidValues);
    }

    
    /// <summary>
    /// The subtype comes from the sheet's actual family type, not from the stamps. The map is keyed
    /// by each stamp's family id.
    /// </summary>
    private static ViewStampForms ToStampForms(ISheetWithStampsDescription sheet)
    {
        var builder = ConstantDictionary.CreateBuilder<FamilyId, StampTitleBlockForm>(sheet.Stamps.Count);
        foreach (var stamp in sheet.Stamps)
        {
            builder.Add(stamp.FamilyId, stamp.TitleBlockForm);
        }

        return new ViewStampForms(DocumentationSubtypes.FromFamilyType(sheet.DocumentationSheetPresence.ActualFamilyType), builder.MoveToConstant());
    }


    /// <summary>
    /// Collects the forms of all stamps except selfStampId. With stamps A=X, B=Y, C=X, the call for
    /// A yields Y and X, in the map's enumeration order.
    /// </summary>
    private static ConstantList<StampTitleBlockForm> GetOtherForms(ViewStampForms stampForms, FamilyId selfStampId)
    {
        // A capacity of Count - 1 assumes selfStampId is a key. The only caller loops over the
        // same map, so Count is at least 1 here.
        var others = ConstantList.CreateBuilder<StampTitleBlockForm>(stampForms.Forms.Count - 1);
        foreach (var (stampId, form) in stampForms.Forms)
        {
            if (!stampId.Equals(selfStampId))
            {
                others.Add(form);
            }
        }

        return others.MoveToConstant();
    }


    /// <summary>
    /// Copies the allowed forms into an object list, which is the element type RangeValues is built
    /// from here.
    /// </summary>
    private static RangeValues CreateRangeValues(ReadOnlyList<StampTitleBlockForm> forms)
    {
        var suggestions = ConstantList.CreateBuilder<object>(forms.Count);
        foreach (var form in forms)
        {
            suggestions.Add(form);
        }
        return new RangeValues(suggestions.MoveToConstant().AsReadOnly(), false);
    }


    private void SetRangeValidValues(ViewStampForms stampForms)
    {
        foreach (var (stampId, form) in stampForms.Forms)
        {
            // A stamp's allowed forms depend on its own current form and on the current forms of
            // every other stamp on the same sheet.
            var allowedForms = SheetStampRules.GetAllowedForms(stampForms.Subtype, form, GetOtherForms(stampForms, stampId));
            _rangeValidValuesProvider.SetRangeValidValues(new InstanceFieldId(stampId, _titleBlockFormFieldId), CreateRangeValues(allowedForms));
        }
    }


    private readonly IConcurrentPropertyRangeValidValuesProvider _rangeValidValuesProvider;
    private readonly DataValueFieldId _titleBlockFormFieldId;
}
