/*
 * Prepares the marker map editor of a stamp template. For each stamp template product it installs
 * a custom value setter on the template's MarkerMap field and publishes editor data as that
 * field's single range value. The editor data pairs the rows, one per marker and sorted by marker
 * number, with the assignable value sources from the injected service. Update reads only the
 * description of one template and its id.
 */
using System.Linq.Expressions;

using Eldeza.Bim.Descriptions;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Documentation.StampValueSources;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.Services;

using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Bim.Reactors.Documentation;

/// <summary>
/// Устанавливает для свойства <see cref="IStampTemplate.MarkerMap"/> обработчик установки значения
/// и данные редактора сопоставления меток шаблона штампа.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentStampMarkerMapEditorReactor : IConcurrentRepositoryDescriptionRouterSubscriber
{
	public ConcurrentStampMarkerMapEditorReactor(
		IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
		IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider,
		IConcurrentCustomPropertyInstanceValueSetterProvider valueSetterProvider,
		IConcurrentStampValueSources valueSources)
	{
		Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider, nameof(familyFacadeFieldIdProvider));
		Guard.ThrowIf.Argument.IsNull(rangeValidValuesProvider, nameof(rangeValidValuesProvider));
		Guard.ThrowIf.Argument.IsNull(valueSetterProvider, nameof(valueSetterProvider));
		Guard.ThrowIf.Argument.IsNull(valueSources, nameof(valueSources));

		_rangeValidValuesProvider = rangeValidValuesProvider;
		_valueSetterProvider = valueSetterProvider;
		_valueSources = valueSources;
		_markerMapFieldId = familyFacadeFieldIdProvider
			.FromPredefinedFacade((IStampTemplate template) => template.MarkerMap);
	}

	public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
	{
		Guard.ThrowIf.Argument.IsNull(router, nameof(router));

		router.ForProducts<IStampTemplateProductDescription>().Do(data => Update(data.Item2));
	}

	private void Update(IStampTemplateProductDescription description)
	{
		var templateId = description.StampTemplatePresence.Id;

		// The same instance field id is used for both the setter and the range values, which ties
		// the editor and its write handler to one field.
		var fieldId = new InstanceFieldId(templateId, _markerMapFieldId);

		// The setter is bound to the template id, so each template gets its own setter instance.
		_valueSetterProvider.SetCustomValueSetter(
			fieldId, new StampMarkerAssignmentValueSetter(templateId));

		var markerMap = new StampMarkerMapEditorData(
			CreateRows(description), _valueSources.AssignableSources);
		// The range holds one object, the editor data, rather than a list of choices. The second
		// argument is passed as false.
		_rangeValidValuesProvider.SetRangeValidValues(
			fieldId, new RangeValues(new object[] { markerMap }, false));
	}

	private static ConstantList<StampMarkerMapEditorRow> CreateRows(
		IStampTemplateProductDescription description)
	{
		// The map is built from the template's roots, marker cells and existing map entries, and
		// its Markers collection decides which rows exist.
		var markerMap = StampMarkerMap.Create(
			description.Roots.ToReadOnly(),
			description.MarkerCells.ToReadOnly(),
			description.MarkerMapEntries.ToReadOnly());

		// Для каждой метки строится ровно одна строка: при отсутствии сопоставления — заготовка.
		var markers = new List<int>(markerMap.Markers.Count);
		// Markers are copied into a list so they can be sorted. Rows then come out in ascending
		// marker order, so markers 7, 2 and 5 give rows 2, 5 and 7.
		foreach (var marker in markerMap.Markers)
		{
			markers.Add(marker);
		}

		markers.Sort();

		var rows = ConstantList.CreateBuilder<StampMarkerMapEditorRow>(markers.Count);
		foreach (var marker in markers)
		{
			rows.Add(CreateRow(marker, markerMap));
		}

		return rows.MoveToConstant();
	}

	private static StampMarkerMapEditorRow CreateRow(int marker, StampMarkerMap markerMap)
	{
		// TryGetEntry decides whether the row takes the stored entry's owner and field id or the
		// None and Empty pair.
		if (!markerMap.TryGetEntry(marker, out var entry))
		{
			return new StampMarkerMapEditorRow(
				marker,
				StampMarkerOwner.None,
				DataValueFieldId.Empty);
		}

		return new StampMarkerMapEditorRow(marker, entry.Owner, entry.FieldId);
	}
}
