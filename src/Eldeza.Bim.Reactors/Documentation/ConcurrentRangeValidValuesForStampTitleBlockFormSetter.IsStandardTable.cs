/*
 * Computes, for every stamp on a documentation sheet, which title block forms it may take, and
 * publishes that list as the range of valid values of its form field. Subscribe builds a router
 * chain. It selects the ids of the sheet's stamp and table parts, ToSheetStamps turns their
 * facades into a SheetStamps snapshot of subtype, current forms and table flags, and
 * SetRangeValidValues consumes that snapshot. Allowed forms for each stamp are asked of
 * SheetStampRules together with the forms of all other stamps, so one stamp's options depend on
 * its neighbours. The only instance state is the range provider and the form field id fixed in the
 * constructor.
 */
using System.Linq.Expressions;

using Eldeza.Bim.Descriptions;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.Services;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Bim.Reactors.Documentation;

/// <summary>
/// Устанавливает список валидных значений формы штампа (<see cref="StampTitleBlockForm"/>) для каждого штампа листа.
/// </summary>
/// <remarks>
/// Допустимые формы зависят от подтипа листа, формы самого штампа, форм остальных штампов листа и наличия в штампе таблицы.
/// Список устанавливается свойству <see cref="IStamp.TitleBlockForm"/> посредством <see cref="IConcurrentPropertyRangeValidValuesProvider"/>.
/// </remarks>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentRangeValidValuesForStampTitleBlockFormSetter : IConcurrentRepositoryDescriptionRouterSubscriber
{
	public ConcurrentRangeValidValuesForStampTitleBlockFormSetter(
		IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
		IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider)
	{
		Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider, nameof(familyFacadeFieldIdProvider));
		Guard.ThrowIf.Argument.IsNull(rangeValidValuesProvider, nameof(rangeValidValuesProvider));

		_rangeValidValuesProvider = rangeValidValuesProvider;
		// The form field id is resolved once from the facade expression and reused for every
		// stamp, where it is combined with each stamp's own id into an InstanceFieldId.
		_titleBlockFormFieldId = familyFacadeFieldIdProvider
			.FromPredefinedFacade((IStamp stamp) => stamp.TitleBlockForm);
	}

	public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
	{
		Guard.ThrowIf.Argument.IsNull(router, nameof(router));

		// The select step names the family ids of the sheet's stamps and tables in stamps. The
		// input step receives the facades found for those ids and builds the snapshot that Do
		// hands to SetRangeValidValues. Both lambdas are static and read only the sheet from
		// data.Item2.
		router.ForProducts<IDocumentationSetDescription>()
			.ForViews<ISheetWithStampsDescription>()
			.WithFamilyFacades<SheetStamps>(
				select: static data =>
				{
					var sheet = data.Item2;
					return StampPartId.FamilyIdsOfSheet(
						sheet.Stamps, sheet.TablesInStamps, sheet.Id);
				},
				input: static (data, partFacades) => ToSheetStamps(data.Item2, partFacades)
			)
			.Do(SetRangeValidValues);
	}

	private static SheetStamps ToSheetStamps(
		ISheetWithStampsDescription sheet,
		IReadOnlyDictionary<FamilyId, IFamilyFacadeBase> partFacades)
	{
		// Pages come back in page order, each with the facade its current form is read from, and
		// the snapshot dictionary is keyed by page id.
		var pages = SheetStampPages.CollectInPageOrder(
			sheet.Stamps, sheet.TablesInStamps, sheet.Id, partFacades);

		var stampIdsWithTable = CollectStampIdsWithTable(sheet);

		var builder = ConstantDictionary.CreateBuilder<FamilyId, SheetStamp>(pages.Count);

		foreach (var page in pages)
		{
			// A stamp counts as having a table when its own id is a table stamp part, or when some
			// table on the sheet names it as its StampId.
			var hasTable = FamilyByTemplateIdProvider.IsFamilyByTableStampPart(page.Id) || stampIdsWithTable.Contains(page.Id);
			builder.Add(page.Id, new SheetStamp(
				form: page.Facade.TitleBlockForm,
				hasTable: hasTable));
		}

		return new SheetStamps(
			subtype: DocumentationSubtypes.FromFamilyType(sheet.DocumentationSheetPresence.ActualFamilyType),
			stamps: builder.MoveToConstant());
	}

	private static HashSet<FamilyId> CollectStampIdsWithTable(ISheetWithStampsDescription sheet)
	{
		// A set keeps a stamp that holds several tables only once and turns the check in
		// ToSheetStamps into a hash lookup.
		var stampIdsWithTable = new HashSet<FamilyId>(sheet.TablesInStamps.Count);
		foreach (var table in sheet.TablesInStamps)
		{
			stampIdsWithTable.Add(table.StampId);
		}

		return stampIdsWithTable;
	}

	private static ConstantList<StampTitleBlockForm> GetOtherForms(
		SheetStamps sheetStamps, FamilyId selfStampId)
	{
		// Capacity is Count - 1 because the stamp itself is left out. This method is only called
		// from inside the loop over Stamps, so Count is at least one here. For stamps A, B and C
		// with self B, the result holds the forms of A and C.
		var builder = ConstantList.CreateBuilder<StampTitleBlockForm>(sheetStamps.Stamps.Count - 1);
		foreach (var (id, stamp) in sheetStamps.Stamps)
		{
			if (!id.Equals(selfStampId))
			{
				builder.Add(stamp.Form);
			}
		}

		return builder.MoveToConstant();
	}

	private static RangeValues CreateRangeValues(ReadOnlyList<StampTitleBlockForm> forms)
	{
		var values = ConstantList.CreateBuilder<object>(forms.Count);
		foreach (var form in forms)
		{
			values.Add(form);
		}

		// Forms are boxed into an object list because RangeValues takes untyped values, and the
		// second argument is passed as false.
		return new RangeValues(values.MoveToConstant().AsReadOnly(), isStandardTable: false);
	}

	private void SetRangeValidValues(SheetStamps sheetStamps)
	{
		foreach (var (stampId, stamp) in sheetStamps.Stamps)
		{
			// Each stamp's range depends on the forms of the other stamps, passed as otherForms.
			// The range is replaced for every stamp in the snapshot, not only for one.
			var allowedForms = SheetStampRules.GetAllowedForms(
				subtype: sheetStamps.Subtype,
				stampForm: stamp.Form,
				otherForms: GetOtherForms(sheetStamps, stampId),
				hasTable: stamp.HasTable);

			_rangeValidValuesProvider.SetRangeValidValues(
				id: new InstanceFieldId(stampId, _titleBlockFormFieldId),
				range: CreateRangeValues(allowedForms));
		}
	}
}
