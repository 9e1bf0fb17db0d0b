/*
 * Reads one named product from a concurrent repository inside a single transaction and turns its
 * nested instance tree into a structure of building, level and room DTOs. Read finds the product
 * by its name facade. BuildProductStructure then walks every nested instance depth-first, building
 * a " - "-joined path for each one. Each instance is sorted by its building, level or room facade
 * into flat lists held by a SpatialItems collector. BuildTree then links levels to buildings and
 * rooms to levels by id, and anything it cannot link goes into the structure's "without" lists.
 */
using System.ComponentModel;
using Eldeza.Api.CollaborationRepository.Logging;
using Eldeza.Api.CollaborationRepository.Serialization;
using Eldeza.Api.Model.Identifiers;
using Eldeza.Api.Model.Read;
using Eldeza.Api.Model.Serialization;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.CollaborationRepository.Reading;

/// <summary>
/// Предоставляет структуру продукта из коллаборации.
/// </summary>
[Localizable(false)]
internal sealed class ProductStructureReader
{
    /// <summary>
    /// Инициализирует экземпляр <see cref="ProductStructureReader"/>.
    /// </summary>
    public ProductStructureReader(string productName, IDtoConvertersProvider dtoConvertersProvider, ICollaborationLogger logger)
    {
        // Construction fails on a null or empty product name or on null collaborators, so the
        // other methods use these fields without further checks.
        Guard.ThrowIf.Argument.IsNullOrEmpty(productName, nameof(productName));
        Guard.ThrowIf.Argument.IsNull(dtoConvertersProvider, nameof(dtoConvertersProvider));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _productName = productName;
        _dtoConvertersProvider = dtoConvertersProvider;
        _logger = logger;
    }

    /// <summary>
    /// Читает структуру активного продукта.
    /// </summary>
    public EldezaProductStructure? Read(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

        // The lambda assigns this variable, and it stays null when the product is not found, so a
        // null result means "not found" rather than a failed read.
        EldezaProductStructure? structure = null;
        // All repository reads, including every facade lookup made while building the DTOs, happen
        // inside this one transaction callback.
        var txSuccess = repository.TryExecuteTransaction(access =>
        {
            var product = FindProductByName(access, _productName);
            if (product is null)
            {
                _logger.Log(CollaborationLogLevel.Debug, "Продукт '{ProductName}' не найден.", _productName);
                return;
            }

            // The configured name is passed as the fallback for products whose own name facade is
            // absent.
            structure = BuildProductStructure(product, _productName);
        }, new TransactionInfo(TransactionDescription.Default, TransactionMode.Default));

        // A transaction that did not run throws instead of returning null, which keeps null
        // reserved for a missing product.
        if (!txSuccess)
        {
            throw new InvalidOperationException(Resources.Refusals.TransactionNotExecuted);
        }

        if (structure is not null)
        {
            _logger.Log(
                CollaborationLogLevel.Debug,
                "Анализ структуры продукта завершен. Зданий: {BuildingsCount}, уровней без здания: {LevelsCount}, комнат без уровня: {RoomsCount}.",
                structure.Buildings.Count,
                structure.LevelsWithoutBuilding.Count,
                structure.RoomsWithoutLevel.Count);
        }

        return structure;
    }

    private EldezaProductStructure BuildProductStructure(IProduct product, string fallbackProductName)
    {
        // The root name starts every path. For example, root "Plant" with nested "Block A" and
        // then "Floor 1" gives "Plant - Block A - Floor 1".
        var productName = GetProductName(product) ?? fallbackProductName;
        var items = new SpatialItems();
        // Items are collected into flat lists first and linked later, so a level can find its
        // building regardless of where either sits in the traversal.
        CollectSpatialItems(product, productName, items);

        var structure = new EldezaProductStructure
        {
            ProductId = new EldezaModelId(_modelIdSerializer.Serialize(product.ProductId)),
            ProductName = productName
        };
        BuildTree(items, structure);

        return structure;
    }

    /// <summary>
    /// Products without a name facade are skipped. The comparison is ordinal and case-sensitive,
    /// and with duplicate names the first product returned wins.
    /// </summary>
    private static IProduct? FindProductByName(RepositoryWriteAccess access, string productName)
    {
        return access.GetProducts().FirstOrDefault(product =>
            product.TryGetPredefinedFacade<IProductName>(out IProductName facade) &&
            string.Equals(facade.Name, productName, StringComparison.Ordinal));
    }

    /// <summary>
    /// The recursion visits every nested instance, including children of buildings, levels, rooms
    /// and of instances that are none of these. Depth is bounded only by the nesting itself.
    /// </summary>
    private void CollectSpatialItems(IProductInstanceComposition composition, string currentPath, SpatialItems items)
    {
        foreach (var instance in composition.NestedInstances)
        {
            // A null entry in NestedInstances throws instead of being skipped.
            Guard.ThrowIf.Variable.IsNull(instance, nameof(instance));

            // Instances without a name facade get a fixed placeholder name, which then also
            // appears in their children's paths.
            var instanceName = GetProductName(instance) ?? "Неизвестно";
            var fullPath = currentPath + " - " + instanceName;

            // An instance is added before its children, so within each list a parent precedes its
            // descendants.
            AddSpatialItemIfKnown(instance, instanceName, fullPath, items);
            CollectSpatialItems(instance, fullPath, items);
        }
    }

    private void AddSpatialItemIfKnown(
        IProductInstanceComposition instance,
        string instanceName,
        string fullPath,
        SpatialItems items)
    {
        // All three facades are queried, even though at most one is used, so that ambiguous
        // instances can be logged.
        var hasBuilding = instance.TryGetPredefinedFacade(out IBuilding building);
        var hasLevel = instance.TryGetPredefinedFacade(out ILevel level);
        var hasRoom = instance.TryGetPredefinedFacade(out IRoom room);
        LogConflicts(instance, fullPath, hasBuilding, hasLevel, hasRoom);

        // The precedence is building, then level, then room, and the early returns mean one
        // instance never produces more than one item.
        if (hasBuilding)
        {
            Guard.ThrowIf.Variable.IsNull(building, nameof(building));
            AddBuilding(instance, instanceName, fullPath, building, items);
            return;
        }

        if (hasLevel)
        {
            Guard.ThrowIf.Variable.IsNull(level, nameof(level));
            AddLevel(instance, fullPath, level, items);
            return;
        }

        if (hasRoom)
        {
            Guard.ThrowIf.Variable.IsNull(room, nameof(room));
            AddRoom(instance, fullPath, room, items);
        }
    }

    private void LogConflicts(
        IRepositoryObject instance,
        string fullPath,
        bool hasBuilding,
        bool hasLevel,
        bool hasRoom)
    {
        // The flags are summed as 0 or 1 each, so nothing is logged unless at least two facades
        // are present.
        if ((hasBuilding ? 1 : 0) + (hasLevel ? 1 : 0) + (hasRoom ? 1 : 0) <= 1)
        {
            return;
        }

        // The same precedence as AddSpatialItemIfKnown is applied, so the log names the facade
        // that was actually used.
        var usedFacade = hasBuilding ? nameof(IBuilding) : hasLevel ? nameof(ILevel) : nameof(IRoom);
        _logger.Log(
            CollaborationLogLevel.Debug,
            $"{fullPath}, InstanceId: {(instance as IProductInstance)?.Id.AsUntyped().ToString() ?? string.Empty}: " +
            $"невозможно однозначно интерпретировать объект как {nameof(IBuilding)}, {nameof(ILevel)} или {nameof(IRoom)} " +
            $"HasBuilding: {hasBuilding}, HasLevel: {hasLevel}, HasRoom: {hasRoom}, UsedFacade: {usedFacade}.");
    }

    private void AddBuilding(
        IProductInstanceComposition instance,
        string instanceName,
        string fullPath,
        IBuilding building,
        SpatialItems items)
    {
        // The key is the facade's FamilyId, not the instance id. BuildTree matches each level's
        // BuildingId against this value.
        var id = building.FamilyId.AsUntyped();
        items.Buildings.Add(new BuildingItem(id, new EldezaBuildingDto
        {
            BuildingInstanceId = SerializeInstanceId(id),
            BuildingName = string.IsNullOrEmpty(building.BuildingName) ? instanceName : building.BuildingName,
            Path = fullPath,
            TransformationMatrix = GetTransformation(instance)
        }));
    }

    private void AddLevel(
        IProductInstanceComposition instance,
        string fullPath,
        ILevel level,
        SpatialItems items)
    {
        var id = level.FamilyId.AsUntyped();
        // The value is null for a non-IProductInstance or an empty id, and either case makes the
        // level end up in LevelsWithoutBuilding.
        var buildingId = TryGetBuildingId(instance);
        items.Levels.Add(new LevelItem(id, buildingId, new EldezaLevelDto
        {
            LevelInstanceId = SerializeInstanceId(id),
            BuildingInstanceId = buildingId is null ? null : SerializeInstanceId(buildingId.Value),
            Label = level.Label,
            LevelName = level.LevelName,
            BackX = GetLength(level.BackX),
            AheadX = GetLength(level.AheadX),
            BackY = GetLength(level.BackY),
            AheadY = GetLength(level.AheadY),
            Path = fullPath,
            TransformationMatrix = GetTransformation(instance)
        }));
    }

    private void AddRoom(
        IProductInstanceComposition instance,
        string fullPath,
        IRoom room,
        SpatialItems items)
    {
        var id = room.FamilyId.AsUntyped();
        // A null level id sends the room to RoomsWithoutLevel in BuildTree.
        var levelId = TryGetLevelId(instance);
        items.Rooms.Add(new RoomItem(id, levelId, new EldezaRoomDto
        {
            RoomInstanceId = SerializeInstanceId(id),
            LevelInstanceId = levelId is null ? null : SerializeInstanceId(levelId.Value),
            Number = room.Number,
            Name = room.Name,
            Height = GetLength(room.Height),
            ReferencePoints = GetReferencePoints(room.ReferencePoints),
            Path = fullPath,
            TransformationMatrix = GetTransformation(instance)
        }));
    }

    private void BuildTree(SpatialItems items, EldezaProductStructure structure)
    {
        // ToDictionary throws ArgumentException on duplicate keys, so two buildings or two levels
        // sharing a FamilyId make the whole build fail.
        var buildingLookup = items.Buildings.ToDictionary(item => item.Id, item => item.Building);
        var levelLookup = items.Levels.ToDictionary(item => item.Id, item => item.Level);

        foreach (var building in buildingLookup.Values)
        {
            structure.Buildings.Add(building);
        }

        foreach (var levelItem in items.Levels)
        {
            // A level with no building id, or with an id matching no collected building, goes to
            // the top-level LevelsWithoutBuilding list.
            if (levelItem.BuildingId is not null && buildingLookup.TryGetValue(levelItem.BuildingId.Value, out var buildingDto))
            {
                buildingDto.Levels.Add(levelItem.Level);
            }
            else
            {
                structure.LevelsWithoutBuilding.Add(levelItem.Level);
            }
        }

        foreach (var roomItem in items.Rooms)
        {
            // Rooms are matched only against levels, so a room whose level has no building still
            // nests under that level.
            if (roomItem.LevelId is not null && levelLookup.TryGetValue(roomItem.LevelId.Value, out var levelDto))
            {
                levelDto.Rooms.Add(roomItem.Room);
            }
            else
            {
                structure.RoomsWithoutLevel.Add(roomItem.Room);
            }
        }
    }

    private static string? GetProductName(IProductInstanceComposition composition)
    {
        return composition.TryGetPredefinedFacade(out IProductName facade) ? facade.Name : null;
    }

    private static InstanceId? TryGetLevelId(IProductInstanceComposition composition)
    {
        return TryGetTransientInstanceId<IProductCurrentLevel>(composition, facade => facade.LevelId);
    }

    private static InstanceId? TryGetBuildingId(IProductInstanceComposition composition)
    {
        return TryGetTransientInstanceId<ICurrentBuildingSelection>(composition, facade => facade.BuildingId);
    }

    private static InstanceId? TryGetTransientInstanceId<TFacade>(
        IProductInstanceComposition composition,
        Func<TFacade, InstanceId> valueSelector)
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        // Only an IProductInstance can carry the transient family, and anything else yields no
        // link.
        if (composition is not IProductInstance instance)
        {
            return null;
        }

        // The transient family is attached only for this read and removed right after, so the
        // instance is left with its original families.
        var family = instance.GetOrAttachTransientFamily<TFacade>();
        var result = valueSelector(family.Facade());
        instance.RemoveTransientFamily<TFacade>();

        // An empty id is treated as "no link" and becomes null.
        return !result.Equals(InstanceId.Empty) ? result : null;
    }

    private EldezaInstanceRef SerializeInstanceId(InstanceId instanceId)
    {
        return new EldezaInstanceRef(_instanceIdSerializer.Serialize(instanceId));
    }

    private DtoTransformationMatrix? GetTransformation(IProductInstanceComposition composition)
    {
        // Without a graphic model facade the matrix is null rather than identity.
        if (!composition.TryGetPredefinedFacade(out ISpaceGraphicModel model))
        {
            return null;
        }

        var dtoConverter = _dtoConvertersProvider.GetDtoConverter(typeof(TransformationMatrix));
        Guard.ThrowIf.Variable.IsNull(dtoConverter, nameof(dtoConverter));

        // The `as` cast turns any other converter output into null, and the guard below then
        // throws.
        var dtoTransformationMatrix = dtoConverter.ToDtoDirect(model.Transformation) as DtoTransformationMatrix;

        Guard.ThrowIf.Variable.IsNull(dtoTransformationMatrix, nameof(dtoTransformationMatrix));
        return dtoTransformationMatrix;
    }

    private double? GetLength(Length length)
    {
        var dtoConverter = _dtoConvertersProvider.GetDtoConverter(typeof(Length));
        Guard.ThrowIf.Variable.IsNull(dtoConverter, nameof(dtoConverter));

        // Any converter result that is not a double yields null instead of throwing.
        if (dtoConverter.ToDtoDirect(length) is double lenghtInMillimeters)
        {
            return lenghtInMillimeters;
        }

        return null;
    }

    private List<DtoPosition3D> GetReferencePoints(IReadOnlyList<Position3D> referencePoints)
    {
        var dtoConverter = _dtoConvertersProvider.GetDtoConverter(typeof(Position3D));
        Guard.ThrowIf.Variable.IsNull(dtoConverter, nameof(dtoConverter));

        // OfType drops converted values of any other type, so the list can be shorter than the
        // input. Empty input gives an empty list.
        return referencePoints
            .Select(point => dtoConverter.ToDtoDirect(point))
            .OfType<DtoPosition3D>()
            .ToList();
    }

    /// <summary>
    /// This collector holds items in traversal order until BuildTree links them, and it is created
    /// anew for each build.
    /// </summary>
    private sealed class SpatialItems
    {
        public List<BuildingItem> Buildings { get; } = new List<BuildingItem>();

        public List<LevelItem> Levels { get; } = new List<LevelItem>();

        public List<RoomItem> Rooms { get; } = new List<RoomItem>();
    }

    /// <summary>
    /// Each record pairs the lookup id, plus any parent id, with its DTO so that BuildTree can link
    /// them without going back to the repository.
    /// </summary>
    private sealed record BuildingItem(InstanceId Id, EldezaBuildingDto Building);

    private sealed record LevelItem(InstanceId Id, InstanceId? BuildingId, EldezaLevelDto Level);

    private sealed record RoomItem(InstanceId Id, InstanceId? LevelId, EldezaRoomDto Room);

    /// <summary>
    /// These serializers are created per reader rather than injected, and they produce every
    /// instance and model reference in the output.
    /// </summary>
    private readonly IInstanceIdSerializer _instanceIdSerializer = new InstanceIdSerializer();
    private readonly IModelIdSerializer _modelIdSerializer = new ModelIdSerializer();
    private readonly string _productName;
    private readonly IDtoConvertersProvider _dtoConvertersProvider;
    private readonly ICollaborationLogger _logger;
}
