/*
 * Collects object builders and relations for one IFC project and turns them into a single transfer
 * object whose relations refer to objects by list position. The Create methods register objects by
 * instance id and record each builder's position in a list. The relation methods then classify ids
 * by checking which of a builder's System, Room, Level and Building members are set, so an object
 * must be created before any relation that names it. TryAssignSystem resolves a system's name
 * through the repository, caches it per system id and adds a system builder the first time that
 * system is seen. ToTransferObject maps relation ids to list indices and drops any pair with an
 * unregistered end.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;

namespace Eldeza.Import.CommandHandlers;

internal sealed class IfcProjectDataTransferObjectBuilder
{
    /// <summary>
    /// Maps each registered instance id to its position in _objectBuilders. The two collections
    /// only grow together, so a stored index stays valid.
    /// </summary>
    private readonly Dictionary<InstanceId, int> _objectBuilderIndices = new();
    private readonly List<ObjectInstanceDataTransferObjectBuilder> _objectBuilders = new();

    /// <summary>
    /// These are child-to-parent maps. Because entries are added with TryAdd, the first parent
    /// recorded for a child wins and later ones are ignored. Storey-to-building and part-to-whole
    /// pairs share _decomposesRelations.
    /// </summary>
    private readonly Dictionary<InstanceId, InstanceId> _decomposesRelations = new();
    private readonly Dictionary<InstanceId, InstanceId> _containedInRelations = new();
    private readonly Dictionary<InstanceId, InstanceId> _assignedToGroupRelations = new();
    /// <summary>
    /// Caches resolved names by system id, so the repository is queried once per system.
    /// </summary>
    private readonly Dictionary<InstanceId, string> _resolvedSystemNames = new();

    private readonly IErrorsCollector _ifcErrorsCollector;

    private readonly StringIfcGuid _ifcProjectGuid;
    private readonly IfcVersion _schemaVersion;

    /// <summary>
    /// Stays null until SetSite is called and is passed to the transfer object as is.
    /// </summary>
    private SiteDataTransferObject? _site;

    public IfcProjectDataTransferObjectBuilder(
        StringIfcGuid ifcProjectGuid,
        IfcVersion schemaVersion,
        IErrorsCollector ifcErrorsCollector)
    {
        Guard.ThrowIf.Argument.IsNull(ifcErrorsCollector);

        _ifcProjectGuid = ifcProjectGuid;
        _schemaVersion = schemaVersion;
        _ifcErrorsCollector = ifcErrorsCollector;
    }

    public ObjectInstanceDataTransferObjectBuilder CreateObjectBuilder(
        InstanceId id,
        StringIfcGuid? ifcGlobalId = null,
        IfcObjectClass? ifcObjectClass = null)
    {
        // AddObjectBuilder uses Dictionary.Add, so creating a second builder for an id that is
        // already registered throws ArgumentException.
        return AddObjectBuilder(id, ObjectInstanceDataTransferObjectBuilder.Initialize(ifcGlobalId, ifcObjectClass));
    }

    public ObjectInstanceDataTransferObjectBuilder CreateBuildingObjectBuilder(
        InstanceId id,
        StringIfcGuid ifcGlobalId,
        string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);

        return AddObjectBuilder(id, ObjectInstanceDataTransferObjectBuilder.InitializeBuilding(ifcGlobalId, name));
    }

    public ObjectInstanceDataTransferObjectBuilder CreateStoreyObjectBuilder(
        InstanceId id,
        StringIfcGuid ifcGlobalId,
        string label)
    {
        Guard.ThrowIf.Argument.IsNull(label);

        return AddObjectBuilder(id, ObjectInstanceDataTransferObjectBuilder.InitializeStorey(ifcGlobalId, label));
    }

    public void TryAddShellsToObject(
        InstanceId instanceId,
        IEnumerable<TransformedShellEntityDataTransferObject> shells)
    {
        Guard.ThrowIf.Argument.IsNull(shells);

        // Shells for an id that has no builder are dropped without error.
        if (!_objectBuilderIndices.TryGetValue(instanceId, out int objectBuilderIndex))
        {
            return;
        }

        _objectBuilders[objectBuilderIndex].Shells.AddRange(shells);
    }

    public bool TryAddStoreyToBuilding(InstanceId storey, InstanceId building)
    {
        // Both ids must already have builders of the matching kind; otherwise nothing is recorded.
        if (!IsStorey(storey) || !IsBuilding(building))
        {
            return false;
        }

        _decomposesRelations.TryAdd(storey, building);

        return true;
    }

    public bool TryAddContainedInRelation(InstanceId child, InstanceId container)
    {
        // The child may be an element or a space, and the container may be a storey or a building.
        if ((!IsElement(child) && !IsSpace(child)) || !IsSpatialContainer(container))
        {
            return false;
        }

        _containedInRelations.TryAdd(child, container);

        return true;
    }

    public void TryAddAssignedToGroupRelation(InstanceId child, InstanceId parent)
    {
        // Unlike the other relation methods, this one checks no object kinds. Pairs with an
        // unregistered end are only filtered out later, in ToIndexDictionary.
        _assignedToGroupRelations.TryAdd(child, parent);
    }

    public bool TryAddPartOfRelation(InstanceId part, InstanceId whole)
    {
        if (!IsElement(part) || !IsElement(whole))
        {
            return false;
        }

        _decomposesRelations.TryAdd(part, whole);

        return true;
    }

    /// <summary>
    /// Assigns the object to the system product's technical system, written once per system and named after the
    /// system product; false, and nothing written, when the object is not written or the system product is not found.
    /// </summary>
    public bool TryAssignSystem(IRepositoryReadAccess readAccess, InstanceId instanceId, InstanceId systemId)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);

        if (!_objectBuilderIndices.ContainsKey(instanceId))
        {
            return false;
        }

        // Example: when two objects are assigned to the same system id, the first call reads the
        // product name and caches it, and the second call takes the name from the cache without
        // touching the repository.
        if (!_resolvedSystemNames.TryGetValue(systemId, out var systemName))
        {
            if (!readAccess.TryGetProduct(new ProductId(systemId.DataObjectId), out var systemProduct)
                || !systemProduct.TryGetPredefinedFacade<IProductName>(out var productName))
            {
                return false;
            }

            systemName = productName.Name;
            _resolvedSystemNames.Add(systemId, systemName);
        }

        // Registering the system builder here gives the system id an index, so ToIndexDictionary
        // can resolve the group relation recorded next.
        AddTechnicalSystemIfAbsent(systemId, systemName);
        TryAddAssignedToGroupRelation(instanceId, systemId);

        return true;
    }

    public void SetSite(SiteDataTransferObject site)
    {
        Guard.ThrowIf.Argument.IsNull(site);

        _site = site;
    }

    public IfcProjectDataTransferObject ToTransferObject(
        InstancePropertiesDeltaBuilder propertiesDeltaBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(propertiesDeltaBuilder);

        // Builders are converted in creation order, so their positions in the list match the
        // indices stored in _objectBuilderIndices and used by the relation dictionaries. The
        // eighth argument is always an empty dictionary.
        return new IfcProjectDataTransferObject(
            _ifcProjectGuid,
            _schemaVersion,
            _objectBuilders.Select(o => o.ToTransferObject(propertiesDeltaBuilder)).ToList(),
            _ifcErrorsCollector.GetAll(),
            ToIndexDictionary(_decomposesRelations),
            ToIndexDictionary(_containedInRelations),
            ToIndexDictionary(_assignedToGroupRelations),
            new Dictionary<int, int>(),
            _site);
    }

    private ObjectInstanceDataTransferObjectBuilder AddObjectBuilder(
        InstanceId id,
        ObjectInstanceDataTransferObjectBuilder objectBuilder)
    {
        // The index must be taken before appending, because Count before Add is the new builder's
        // position.
        _objectBuilderIndices.Add(id, _objectBuilders.Count);
        _objectBuilders.Add(objectBuilder);

        return objectBuilder;
    }

    private void AddTechnicalSystemIfAbsent(InstanceId id, string systemName)
    {
        // TryAdd both checks for the id and reserves its index. If the id already has a builder,
        // whether from an earlier system or an ordinary object, nothing is added.
        if (!_objectBuilderIndices.TryAdd(id, _objectBuilders.Count))
        {
            return;
        }

        ObjectInstanceDataTransferObjectBuilder objectBuilder
            = ObjectInstanceDataTransferObjectBuilder.InitializeSystem(systemName);

        _objectBuilders.Add(objectBuilder);
    }

    /// <summary>
    /// An element is a builder with none of System, Room, Level or Building set.
    /// </summary>
    private bool IsElement(InstanceId id)
    {
        if (_objectBuilderIndices.TryGetValue(id, out int index))
        {
            var builder = _objectBuilders[index];
            return builder is
                {
                    System: null, Room: null, Level: null, Building: null
                };
        }

        return false;
    }

    private bool IsSpace(InstanceId id)
    {
        if (_objectBuilderIndices.TryGetValue(id, out int index))
        {
            var builder = _objectBuilders[index];
            // Only System and Room are checked, so a builder with a Room counts as a space
            // whatever its Level or Building.
            return builder is { System: null, Room: not null };
        }

        return false;
    }

    private bool IsStorey(InstanceId id)
    {
        if (_objectBuilderIndices.TryGetValue(id, out int index))
        {
            var builder = _objectBuilders[index];
            // Building is not checked, so a storey may also have Building set.
            return builder is { System: null, Room: null, Level: not null };
        }

        return false;
    }

    private bool IsBuilding(InstanceId id)
    {
        if (_objectBuilderIndices.TryGetValue(id, out int index))
        {
            var builder = _objectBuilders[index];
            return builder is
                {
                    System: null, Room: null, Level: null, Building: not null
                };
        }

        return false;
    }

    private bool IsSpatialContainer(InstanceId id) => IsStorey(id) || IsBuilding(id);

    private IReadOnlyDictionary<int, int> ToIndexDictionary(Dictionary<InstanceId, InstanceId> idDictionary)
    {
        Dictionary<int, int> indexDictionary = new Dictionary<int, int>();

        foreach (KeyValuePair<InstanceId, InstanceId> idPair in idDictionary)
        {
            // A pair is dropped if either end has no builder or if both ends resolve to the same
            // index. Example: part A at index 3 and whole B at index 5 become 3 → 5.
            if (_objectBuilderIndices.TryGetValue(idPair.Key, out int keyIndex)
                && _objectBuilderIndices.TryGetValue(idPair.Value, out int valueIndex)
                && keyIndex != valueIndex)
            {
                indexDictionary.Add(keyIndex, valueIndex);
            }
        }

        return indexDictionary;
    }
}
