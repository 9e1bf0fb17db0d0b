/*
 * Gives each stamp template a marker-map editor by registering, on the template's marker-map
 * instance field, both a custom value setter and valid range values that carry the editor data.
 * The constructor resolves the marker-map facade field id once. Subscribe routes every stamp
 * template product description to Update. Update pairs that field id with the template's family id
 * and builds the editor rows through CreateRows, which sorts the markers. CreateRow then fills
 * each row from its map entry, or with defaults when the marker has no entry.
 */
namespace Eldeza.Bim.Reactors.Documentation;

using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using ModelsRepository.BasicData.Documentation;
using ModelsRepository.BasicData.Tables;
using Bim.Descriptions;
using CommonValueObjects;
using Core.Container.LifetimeScopes;
using Core.Container.Attributes;
using ModelsRepository.DataCache.Documentation;
using ModelsRepository.DataProvider;
using DescriptionRouters;
using DescriptionRouters.DescriptionRouters;
using global::Eldeza.Documentation.StampValueSources;
using Functional;
using ModelsRepository.ObjectsProperties;
using ModelsRepository.Services;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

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

        // Resolved once here and combined with each template's family id in Update, so every
        // template targets the same facade field.
        _markerMapFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade(
            (IStampTemplate template) => template.MarkerMap);
    }

    public void Subscribe(
        IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);

        router.ForProducts<IStampTemplateProductDescription>()
            .Do(data => Update(data.Item2));
    }

    private void Update(IStampTemplateProductDescription description)
    {
        var familyId = description.StampTemplatePresence.Id;
        // The setter and the range values must be keyed by this same instance field id, so the
        // editor and the value assignment act on one field.
        var fieldId = new InstanceFieldId(familyId, _markerMapFieldId);
        _valueSetterProvider.SetCustomValueSetter(
            fieldId,
            new StampMarkerAssignmentValueSetter(familyId));

        var editorData = new StampMarkerMapEditorData(
            CreateRows(description),
            _valueSources.AssignableSources);
        // The editor data is passed as the only element of the valid values, so the whole map
        // reaches the editor as one value.
        _rangeValidValuesProvider.SetRangeValidValues(
            fieldId,
            new RangeValues(new object[] { editorData }, false));
    }

    private static ConstantList<StampMarkerMapEditorRow> CreateRows(
        IStampTemplateProductDescription description)
    {
        // The map is rebuilt from the description's roots, marker cells and map entries on every
        // update.
        var markerMap = StampMarkerMap.Create(
            description.Roots.ToReadOnly(),
            description.MarkerCells.ToReadOnly(),
            description.MarkerMapEntries.ToReadOnly());
        // The markers are copied into a list so they can be sorted; for example, markers {5, 1, 3}
        // give rows in the order 1, 3, 5.
        var markers = new List<int>(markerMap.Markers.Count);
        foreach (var marker in markerMap.Markers)
        {
            markers.Add(marker);
        }
        markers.Sort();

        // The builder is presized to the exact row count, one row per marker.
        var builder = ConstantList.CreateBuilder<StampMarkerMapEditorRow>(
            markers.Count);
        foreach (var marker in markers)
        {
            builder.Add(CreateRow(marker, markerMap));
        }
        return builder.MoveToConstant();
    }

    private static StampMarkerMapEditorRow CreateRow(
        int marker,
        StampMarkerMap markerMap)
    {
        // A marker without an entry still gets a row, with StampMarkerOwner.None and
        // DataValueFieldId.Empty, so every marker shows up in the editor.
        return markerMap.TryGetEntry(marker, out var entry)
            ? new StampMarkerMapEditorRow(marker, entry.Owner, entry.FieldId)
            : new StampMarkerMapEditorRow(
                marker,
                StampMarkerOwner.None,
                DataValueFieldId.Empty);
    }
}
