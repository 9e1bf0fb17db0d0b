/*
 * For each stamp template description routed to it, registers two things on the template's
 * marker-map field: a custom value setter, and a single allowed value carrying editor data. The
 * constructor resolves the marker-map field id once. Subscribe wires Update to the router. Update
 * pairs that field id with the template's family id, then CreateRows builds a marker map from the
 * description's roots, marker cells and map entries. It emits one row per marker in ascending
 * order, and CreateRow fills in each row's owner and field.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.Documentation.StampValueSources;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.BasicData.Tables;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Eldeza.Bim.Reactors.Documentation;

/// <summary>
/// Назначает шаблонам штампов установщик и редактор значения свойства «Карта маркеров».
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
        Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider);
        Guard.ThrowIf.Argument.IsNull(rangeValidValuesProvider);
        Guard.ThrowIf.Argument.IsNull(valueSetterProvider);
        Guard.ThrowIf.Argument.IsNull(valueSources);
        _rangeValidValuesProvider = rangeValidValuesProvider;
        _valueSetterProvider = valueSetterProvider;
        _valueSources = valueSources;
        // Resolved once from the stamp template facade; every template gets its own instance field
        // id by pairing this with its family id.
        _markerMapFieldId = familyFacadeFieldIdProvider
            .FromPredefinedFacade<IStampTemplate, StampMarkerAssignment>(template => template.MarkerMap);
    }

    public void Subscribe(Eldeza.DescriptionRouters.DescriptionRouters.IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);
        // Only the description part (Item2) of each routed pair is used.
        router.ForProducts<Eldeza.Bim.Descriptions.IStampTemplateProductDescription>()
            .Do(data => Update(data.Item2));
    }

    private void Update(Eldeza.Bim.Descriptions.IStampTemplateProductDescription description)
    {
        FamilyId templateId = description.StampTemplatePresence.Id;
        InstanceFieldId markerMapFieldId = new(templateId, _markerMapFieldId);
        // The setter is bound to this template's id, so each template gets its own setter on its
        // own instance field.
        _valueSetterProvider.SetCustomValueSetter(
            markerMapFieldId,
            new StampMarkerAssignmentValueSetter(templateId));

        // The editor receives the rows together with the list of value sources that a marker can
        // be assigned to.
        StampMarkerMapEditorData editorData = new(
            CreateRows(description),
            _valueSources.AssignableSources);
        // The editor data is wrapped as the sole element of the range.
        _rangeValidValuesProvider.SetRangeValidValues(
            markerMapFieldId,
            new RangeValues(new object[] { editorData }, false));
    }

    private static ConstantList<StampMarkerMapEditorRow> CreateRows(
        Eldeza.Bim.Descriptions.IStampTemplateProductDescription description)
    {
        StampMarkerMap markerMap = StampMarkerMap.Create(
            description.Roots.ToReadOnly(),
            description.MarkerCells.ToReadOnly(),
            description.MarkerMapEntries.ToReadOnly());
        // Markers are copied into a list so they can be sorted; the capacity matches the marker
        // count.
        List<int> markers = new(markerMap.Markers.Count);
        foreach (int marker in markerMap.Markers)
        {
            markers.Add(marker);
        }

        // Rows come out in ascending marker order regardless of map order: markers 3, 1, 2 yield
        // rows for 1, 2, 3.
        markers.Sort();
        ConstantList<StampMarkerMapEditorRow>.Builder rows =
            ConstantList.CreateBuilder<StampMarkerMapEditorRow>(markers.Count);
        foreach (int marker in markers)
        {
            rows.Add(CreateRow(marker, markerMap));
        }

        // The builder was sized to the marker count, so an empty map yields an empty row list.
        return rows.MoveToConstant();
    }

    private static StampMarkerMapEditorRow CreateRow(int marker, StampMarkerMap markerMap)
    {
        // A marker with no map entry gets a default row: marker 5 without an entry becomes (5,
        // Frame, DataValueFieldId.Empty).
        if (!markerMap.TryGetEntry(marker, out StampMarkerMapEntry entry))
        {
            return new StampMarkerMapEditorRow(
                marker,
                StampMarkerOwner.Frame,
                DataValueFieldId.Empty);
        }

        return new StampMarkerMapEditorRow(marker, entry.Owner, entry.FieldId);
    }
}
