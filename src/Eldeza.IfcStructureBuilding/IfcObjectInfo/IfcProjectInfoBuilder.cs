/*
 * Collects imported IFC object instances one at a time and groups them into components, which
 * together form one IfcProjectInfo. For each added instance it registers the global id, looks up
 * the classification, and derives spatial info. It then builds the instance's family dictionary,
 * where predefined families are overridden first by type-mapped and then by instance-mapped
 * families. It also converts the instance's shells into graphic shells relative to its placement.
 * Finally it appends the instance to a component builder, chosen by the type DTO or, for typeless
 * instances, by class, family facade ids and shell count. Build may run once, and after that
 * AddInstance throws.
 */
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.IfcImport.Primitives;
using Eldeza.IfcStructureBuilding.IfcObjectInfo.Families;
using Eldeza.Mesh;
using Eldeza.MeshCompression;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ObjectsClassification;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;
using System.Text;

namespace Eldeza.IfcStructureBuilding.IfcObjectInfo;

/// <summary>
/// Holds mutable state across AddInstance calls in plain Dictionary and List members of its nested
/// providers, plus the built flag.
/// </summary>
internal sealed class IfcProjectInfoBuilder
{
	private readonly IConcurrentIfcInstanceClassificationCache _instanceClassificationCache;

	private readonly IfcObjectsGuidRegistry _guidRegistry;

	private readonly ComponentInfoProvider _componentInfoProvider;

	private readonly FamiliesInfoProvider _familiesInfoProvider;

	private readonly GraphicShellsProvider _graphicShellsProvider;

	/// <summary>
	/// Set by Build and checked by both AddInstance and Build, so instances can only be added
	/// before the single Build call.
	/// </summary>
	private bool _isBuilt;

	/// <summary>
	/// The guid registry created here is shared by the instance path in AddInstance and by the
	/// component provider, so instance and component ids are registered in one place.
	/// </summary>
	public IfcProjectInfoBuilder(IErrorsCollector errorsCollector, IConcurrentIfcInstanceClassificationCache instanceClassificationCache, IConcurrentIfcFamilyCreator familyCreator, IIfcObjectFamiliesMapper objectFamiliesMapper, CompressedMeshProvider compressedMeshProvider)
	{
		ThrowIf.Argument.IsNull(errorsCollector, "errorsCollector");
		ThrowIf.Argument.IsNull(instanceClassificationCache, "instanceClassificationCache");
		ThrowIf.Argument.IsNull(familyCreator, "familyCreator");
		ThrowIf.Argument.IsNull(objectFamiliesMapper, "objectFamiliesMapper");
		ThrowIf.Argument.IsNull(compressedMeshProvider, "compressedMeshProvider");
		_instanceClassificationCache = instanceClassificationCache;
		_guidRegistry = new IfcObjectsGuidRegistry(errorsCollector);
		_familiesInfoProvider = new FamiliesInfoProvider(familyCreator, instanceClassificationCache, objectFamiliesMapper);
		_componentInfoProvider = new ComponentInfoProvider(_guidRegistry, _familiesInfoProvider);
		_graphicShellsProvider = new GraphicShellsProvider(compressedMeshProvider);
	}

	/// <summary>
	/// originalIndex is stored on the instance unchanged. The order of steps matters: spatial info
	/// feeds both the families (level, placement) and the shells (placement inverse), and the
	/// families must exist before a typeless component key can be built.
	/// </summary>
	public void AddInstance(ObjectInstanceDataTransferObject instanceDto, int originalIndex)
	{
		ThrowIf.Argument.IsNull(instanceDto, "instanceDto");
		ThrowIf.Precondition.Failed(!_isBuilt, "Instances cannot be added after project info is built");
		// Registered before the families are created because the instance's global id family is
		// built from the guid returned here.
		IfcGuid instanceIfcGlobalId = _guidRegistry.RegisterOrCreateForInstance(instanceDto.IfcGlobalId);
		Classification classification = _instanceClassificationCache.GetClassificationOrDefault(instanceDto.IfcObjectClass.Name);
		SpatialInfo spatialInfo = SpatialInfo.CreateFor(instanceDto);
		ConstantDictionary<FamilyFacadeId, IfcFamilyInfo> families = _familiesInfoProvider.GetInstanceFamilies(instanceDto, instanceIfcGlobalId, classification, spatialInfo);
		// Shells are made relative to spatialInfo.Placement, which for level instances is the
		// level placement rather than the instance's own transformation.
		ConstantList<IfcGraphicShellInfo> graphicShells = _graphicShellsProvider.GetGraphicShells(instanceDto.Shells.ToReadOnly(), spatialInfo.Placement);
		// Typed instances share the builder of their type DTO. Typeless instances are grouped by
		// key, and instanceIfcGlobalId only matters when this instance is the first of a new
		// typeless group.
		ComponentBuilder componentBuilder = ((instanceDto.ObjectType != null) ? _componentInfoProvider.GetOrCreateForType(instanceDto.ObjectType) : _componentInfoProvider.GetOrCreateForTypelessInstance(instanceDto.IfcObjectClass, families, graphicShells.Count, instanceIfcGlobalId));
		IfcInstanceInfo instance = new IfcInstanceInfo(instanceIfcGlobalId, originalIndex, spatialInfo.HierarchyRole, families, graphicShells);
		componentBuilder.AddInstance(instance);
	}

	public IfcProjectInfo Build()
	{
		// The flag is set before the component lists are moved out, so a second Build call fails
		// the precondition instead of reading them again.
		ThrowIf.Precondition.Failed(!_isBuilt, "Project info can be built only once");
		_isBuilt = true;
		return new IfcProjectInfo(_componentInfoProvider.MoveToComponents());
	}

	/// <summary>
	/// Groups typeless instances. Facade ids are compared with SetEquals, so their order does not
	/// matter. For example, IfcWall with facade ids {A,B} and 2 shells equals IfcWall with {B,A}
	/// and 2 shells, but not IfcWall with {A,B} and 3 shells.
	/// </summary>
	private readonly struct TypelessComponentKey : IEquatable<TypelessComponentKey>
	{
		public IfcObjectClass IfcObjectClass { get; init; }

		public ConstantSet<FamilyFacadeId> FacadeIds { get; init; }

		public int GraphicShellCount { get; init; }

		public TypelessComponentKey(IfcObjectClass IfcObjectClass, ConstantSet<FamilyFacadeId> FacadeIds, int GraphicShellCount)
		{
			this.IfcObjectClass = IfcObjectClass;
			this.FacadeIds = FacadeIds;
			this.GraphicShellCount = GraphicShellCount;
		}

		public static TypelessComponentKey CreateFor(IfcObjectClass ifcObjectClass, ConstantDictionary<FamilyFacadeId, IfcFamilyInfo> families, int graphicShellCount)
		{
			// Rejects a default (uninitialized) dictionary before its keys are read.
			ThrowIf.Argument.IsStructNotInitialized(families.IsValid, "families");
			ConstantSet<FamilyFacadeId>.Builder facadeIdsBuilder = ConstantSet.CreateBuilder<FamilyFacadeId>(families.Count);
			foreach (FamilyFacadeId familyFacadeId in families.Keys)
			{
				facadeIdsBuilder.Add(familyFacadeId);
			}
			return new TypelessComponentKey(ifcObjectClass, facadeIdsBuilder.MoveToConstant(), graphicShellCount);
		}

		public bool Equals(TypelessComponentKey other)
		{
			if (IfcObjectClass.Equals(other.IfcObjectClass) && GraphicShellCount == other.GraphicShellCount)
			{
				return FacadeIds.SetEquals(other.FacadeIds);
			}
			return false;
		}

		/// <summary>
		/// Combines the same three members that Equals compares, hashing the set through
		/// ConstantSetUtils rather than by reference.
		/// </summary>
		public override int GetHashCode()
		{
			return HashCode.Combine(IfcObjectClass, GraphicShellCount, ConstantSetUtils.GetHashCode(FacadeIds));
		}

		/// <summary>
		/// Produces text such as "TypelessComponentKey { IfcObjectClass = ..., FacadeIds = ...,
		/// GraphicShellCount = 2 }".
		/// </summary>
		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("TypelessComponentKey");
			stringBuilder.Append(" { ");
			// PrintMembers always returns true, so the space before the closing brace is always
			// written.
			if (PrintMembers(stringBuilder))
			{
				stringBuilder.Append(' ');
			}
			stringBuilder.Append('}');
			return stringBuilder.ToString();
		}

		private bool PrintMembers(StringBuilder builder)
		{
			builder.Append("IfcObjectClass = ");
			builder.Append(IfcObjectClass.ToString());
			builder.Append(", FacadeIds = ");
			builder.Append(FacadeIds.ToString());
			builder.Append(", GraphicShellCount = ");
			builder.Append(GraphicShellCount.ToString());
			return true;
		}

		/// <summary>
		/// Both operators delegate to Equals(TypelessComponentKey), so they agree with dictionary
		/// lookups.
		/// </summary>
		public static bool operator !=(TypelessComponentKey left, TypelessComponentKey right)
		{
			return !(left == right);
		}

		public static bool operator ==(TypelessComponentKey left, TypelessComponentKey right)
		{
			return left.Equals(right);
		}

		public override bool Equals(object? obj)
		{
			if (obj is TypelessComponentKey other)
			{
				return Equals(other);
			}
			return false;
		}

		public void Deconstruct(out IfcObjectClass IfcObjectClass, out ConstantSet<FamilyFacadeId> FacadeIds, out int GraphicShellCount)
		{
			IfcObjectClass = this.IfcObjectClass;
			FacadeIds = this.FacadeIds;
			GraphicShellCount = this.GraphicShellCount;
		}
	}

	/// <summary>
	/// Carries the level data that the level family needs; name and label must be non-null, and the
	/// boundary is stored as given.
	/// </summary>
	private sealed class LevelInfo
	{
		public string Name { get; }

		public string Label { get; }

		public Boundary Boundary { get; }

		public LevelInfo(string name, string label, Boundary boundary)
		{
			ThrowIf.Argument.IsNull(name, "name");
			ThrowIf.Argument.IsNull(label, "label");
			Name = name;
			Label = label;
			Boundary = boundary;
		}
	}

	private sealed class SpatialInfo
	{
		public IfcHierarchyRole HierarchyRole { get; }

		public TransformationMatrix Placement { get; }

		public LevelInfo? Level { get; }

		private SpatialInfo(IfcHierarchyRole hierarchyRole, TransformationMatrix placement, LevelInfo? level)
		{
			HierarchyRole = hierarchyRole;
			Placement = placement;
			Level = level;
		}

		/// <summary>
		/// Has three outcomes. A level with a boundary gives the Level role and a placement derived
		/// from that boundary. Otherwise the role is BuildingElement when a building is set, else
		/// ProjectElement, and both keep the instance transformation. A level without a boundary
		/// falls through to the second case with Level left null.
		/// </summary>
		public static SpatialInfo CreateFor(ObjectInstanceDataTransferObject instanceDto)
		{
			ThrowIf.Argument.IsNull(instanceDto, "instanceDto");
			// Converted first because even the level case takes its Z coordinate from this
			// transformation.
			TransformationMatrix transformation = instanceDto.Transformation.ToTransformation();
			LevelDto? level = instanceDto.Level;
			if (level != null && level.TryGetBoundary(out var levelBoundary))
			{
				return new SpatialInfo(IfcHierarchyRole.Level, GetLevelPlacement(levelBoundary, transformation), new LevelInfo(level.Name, level.Label, levelBoundary));
			}
			return new SpatialInfo((instanceDto.Building != null) ? IfcHierarchyRole.BuildingElement : IfcHierarchyRole.ProjectElement, transformation, null);
		}

		/// <summary>
		/// Places the origin at the boundary's minimum X/Y corner at the instance's Z translation,
		/// with world-aligned axes, so the instance's rotation is not kept. For example, MinX=10,
		/// MinY=-5 and translation Z=3 give origin (10,-5,3) with identity axes.
		/// </summary>
		private static TransformationMatrix GetLevelPlacement(Boundary boundary, TransformationMatrix placement)
		{
			Position3D origin = new Position3D(boundary.MinX, boundary.MinY, placement.Translation.Z);
			Vector3 xAxis = Vector3.XAxis;
			Vector3 yAxis = Vector3.YAxis;
			Vector3 zAxis = Vector3.ZAxis;
			return new TransformationMatrix(in origin, in xAxis, in yAxis, in zAxis);
		}
	}

	/// <summary>
	/// Collects the instances of one component; its global id and own families are fixed when it is
	/// created.
	/// </summary>
	private sealed class ComponentBuilder
	{
		private readonly IfcGuid _ifcGlobalId;

		private readonly ConstantDictionary<FamilyFacadeId, IfcFamilyInfo> _ownFamilies;

		private ConstantList<IfcInstanceInfo>.Builder _instances = ConstantList.CreateBuilder<IfcInstanceInfo>();

		public ComponentBuilder(IfcGuid ifcGlobalId, ConstantDictionary<FamilyFacadeId, IfcFamilyInfo> ownFamilies)
		{
			// Rejects a default (uninitialized) families dictionary.
			ThrowIf.Argument.IsStructNotInitialized(ownFamilies.IsValid, "ownFamilies");
			_ifcGlobalId = ifcGlobalId;
			_ownFamilies = ownFamilies;
		}

		public void AddInstance(IfcInstanceInfo instance)
		{
			ThrowIf.Argument.IsNull(instance, "instance");
			_instances.Add(instance);
		}

		/// <summary>
		/// Instances appear in the component in the order AddInstance received them.
		/// </summary>
		public IfcComponentInfo MoveToComponentInfo()
		{
			return new IfcComponentInfo(_ifcGlobalId, _ownFamilies, _instances.MoveToConstant());
		}
	}

	/// <summary>
	/// Finds or creates component builders through two lookups, typed and typeless, and records
	/// every builder in creation order for MoveToComponents.
	/// </summary>
	private sealed class ComponentInfoProvider
	{
		private readonly IfcObjectsGuidRegistry _guidRegistry;

		private readonly FamiliesInfoProvider _familiesInfoProvider;

		/// <summary>
		/// Uses reference equality, so two distinct type DTO objects with identical contents still
		/// produce two separate components.
		/// </summary>
		private readonly Dictionary<ObjectTypeDataTransferObject, ComponentBuilder> _componentBuildersByTypeDto = new Dictionary<ObjectTypeDataTransferObject, ComponentBuilder>(ReferenceEqualityComparer.Instance);

		/// <summary>
		/// Uses the key's own Equals and GetHashCode through the default comparer.
		/// </summary>
		private readonly Dictionary<TypelessComponentKey, ComponentBuilder> _componentBuildersByTypelessKey = new Dictionary<TypelessComponentKey, ComponentBuilder>();

		/// <summary>
		/// Both lookups append through CreateComponentBuilder, so the output follows
		/// first-appearance order across typed and typeless components alike.
		/// </summary>
		private readonly List<ComponentBuilder> _componentBuildersInCreationOrder = new List<ComponentBuilder>();

		public ComponentInfoProvider(IfcObjectsGuidRegistry guidRegistry, FamiliesInfoProvider familiesInfoProvider)
		{
			ThrowIf.Argument.IsNull(guidRegistry, "guidRegistry");
			ThrowIf.Argument.IsNull(familiesInfoProvider, "familiesInfoProvider");
			_guidRegistry = guidRegistry;
			_familiesInfoProvider = familiesInfoProvider;
		}

		/// <summary>
		/// The guid and families are created only on the first call for a given DTO reference;
		/// later calls return the cached builder without touching the registry again.
		/// </summary>
		public ComponentBuilder GetOrCreateForType(ObjectTypeDataTransferObject typeDto)
		{
			ThrowIf.Argument.IsNull(typeDto, "typeDto");
			if (_componentBuildersByTypeDto.TryGetValue(typeDto, out var existingBuilder))
			{
				return existingBuilder;
			}
			IfcGuid ifcGlobalId = _guidRegistry.RegisterOrCreateForComponent(typeDto.IfcGlobalId);
			ComponentBuilder componentBuilder = CreateComponentBuilder(ifcGlobalId, _familiesInfoProvider.GetTypeComponentFamilies(typeDto, ifcGlobalId));
			_componentBuildersByTypeDto.Add(typeDto, componentBuilder);
			return componentBuilder;
		}

		/// <summary>
		/// The key is built from the instance's families, but the component's own families come
		/// from the class alone.
		/// </summary>
		public ComponentBuilder GetOrCreateForTypelessInstance(IfcObjectClass ifcObjectClass, ConstantDictionary<FamilyFacadeId, IfcFamilyInfo> instanceFamilies, int graphicShellCount, IfcGuid instanceIfcGlobalId)
		{
			ThrowIf.Argument.IsStructNotInitialized(instanceFamilies.IsValid, "instanceFamilies");
			TypelessComponentKey key = TypelessComponentKey.CreateFor(ifcObjectClass, instanceFamilies, graphicShellCount);
			if (_componentBuildersByTypelessKey.TryGetValue(key, out var existingBuilder))
			{
				return existingBuilder;
			}
			// The first instance of a group supplies the guid passed to
			// RegisterOrCreateForTypelessComponent; later instances with an equal key reuse this
			// builder.
			ComponentBuilder componentBuilder = CreateComponentBuilder(_guidRegistry.RegisterOrCreateForTypelessComponent(instanceIfcGlobalId), _familiesInfoProvider.GetTypelessComponentFamilies(ifcObjectClass));
			_componentBuildersByTypelessKey.Add(key, componentBuilder);
			return componentBuilder;
		}

		/// <summary>
		/// Called by Build; each builder turns its collected instances into one IfcComponentInfo.
		/// </summary>
		public ConstantList<IfcComponentInfo> MoveToComponents()
		{
			ConstantList<IfcComponentInfo>.Builder builder = ConstantList.CreateBuilder<IfcComponentInfo>(_componentBuildersInCreationOrder.Count);
			foreach (ComponentBuilder componentBuilder in _componentBuildersInCreationOrder)
			{
				builder.Add(componentBuilder.MoveToComponentInfo());
			}
			return builder.MoveToConstant();
		}

		private ComponentBuilder CreateComponentBuilder(IfcGuid ifcGlobalId, ConstantDictionary<FamilyFacadeId, IfcFamilyInfo> ownFamilies)
		{
			ComponentBuilder componentBuilder = new ComponentBuilder(ifcGlobalId, ownFamilies);
			_componentBuildersInCreationOrder.Add(componentBuilder);
			return componentBuilder;
		}
	}

	/// <summary>
	/// Builds the family dictionaries for instances and components, and caches type-level property
	/// mappings per type and instance class.
	/// </summary>
	private sealed class FamiliesInfoProvider
	{
		/// <summary>
		/// Cache key for type mappings; unlike the component lookup, it compares TypeDto through
		/// EqualityComparer.Default.
		/// </summary>
		private readonly struct TypeFamiliesForClass : IEquatable<TypeFamiliesForClass>
		{
			public ObjectTypeDataTransferObject TypeDto { get; init; }

			public IfcObjectClass InstanceIfcObjectClass { get; init; }

			public TypeFamiliesForClass(ObjectTypeDataTransferObject TypeDto, IfcObjectClass InstanceIfcObjectClass)
			{
				this.TypeDto = TypeDto;
				this.InstanceIfcObjectClass = InstanceIfcObjectClass;
			}

			public override string ToString()
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("TypeFamiliesForClass");
				stringBuilder.Append(" { ");
				if (PrintMembers(stringBuilder))
				{
					stringBuilder.Append(' ');
				}
				stringBuilder.Append('}');
				return stringBuilder.ToString();
			}

			private bool PrintMembers(StringBuilder builder)
			{
				builder.Append("TypeDto = ");
				builder.Append(TypeDto);
				builder.Append(", InstanceIfcObjectClass = ");
				builder.Append(InstanceIfcObjectClass.ToString());
				return true;
			}

			public static bool operator !=(TypeFamiliesForClass left, TypeFamiliesForClass right)
			{
				return !(left == right);
			}

			public static bool operator ==(TypeFamiliesForClass left, TypeFamiliesForClass right)
			{
				return left.Equals(right);
			}

			public override int GetHashCode()
			{
				// Multiply-and-add combination of the two member hashes, matching the members
				// compared in Equals.
				return EqualityComparer<ObjectTypeDataTransferObject>.Default.GetHashCode(TypeDto) * -1521134295 + EqualityComparer<IfcObjectClass>.Default.GetHashCode(InstanceIfcObjectClass);
			}

			public override bool Equals(object? obj)
			{
				if (obj is TypeFamiliesForClass other)
				{
					return Equals(other);
				}
				return false;
			}

			public bool Equals(TypeFamiliesForClass other)
			{
				if (EqualityComparer<ObjectTypeDataTransferObject>.Default.Equals(TypeDto, other.TypeDto))
				{
					return EqualityComparer<IfcObjectClass>.Default.Equals(InstanceIfcObjectClass, other.InstanceIfcObjectClass);
				}
				return false;
			}

			public void Deconstruct(out ObjectTypeDataTransferObject TypeDto, out IfcObjectClass InstanceIfcObjectClass)
			{
				TypeDto = this.TypeDto;
				InstanceIfcObjectClass = this.InstanceIfcObjectClass;
			}
		}

		private readonly IConcurrentIfcFamilyCreator _familyCreator;

		private readonly IConcurrentIfcInstanceClassificationCache _instanceClassificationCache;

		private readonly IIfcObjectFamiliesMapper _objectFamiliesMapper;

		/// <summary>
		/// The mapping depends on the instance class as well as the type, so a type used by
		/// instances of two classes is mapped and cached twice.
		/// </summary>
		private readonly Dictionary<TypeFamiliesForClass, ConstantList<IfcFamilyInfo>> _typeMappedFamilies = new Dictionary<TypeFamiliesForClass, ConstantList<IfcFamilyInfo>>();

		public FamiliesInfoProvider(IConcurrentIfcFamilyCreator familyCreator, IConcurrentIfcInstanceClassificationCache instanceClassificationCache, IIfcObjectFamiliesMapper objectFamiliesMapper)
		{
			ThrowIf.Argument.IsNull(familyCreator, "familyCreator");
			ThrowIf.Argument.IsNull(instanceClassificationCache, "instanceClassificationCache");
			ThrowIf.Argument.IsNull(objectFamiliesMapper, "objectFamiliesMapper");
			_familyCreator = familyCreator;
			_instanceClassificationCache = instanceClassificationCache;
			_objectFamiliesMapper = objectFamiliesMapper;
		}

		/// <summary>
		/// Gives a typed component three families: product name from the type name, imported
		/// product kind, and global id from the registered component guid.
		/// </summary>
		public ConstantDictionary<FamilyFacadeId, IfcFamilyInfo> GetTypeComponentFamilies(ObjectTypeDataTransferObject typeDto, IfcGuid ifcGlobalId)
		{
			ThrowIf.Argument.IsNull(typeDto, "typeDto");
			IfcFamilyInfo productNameFamily = _familyCreator.CreateProductNameFamily(typeDto.TypeName);
			IfcFamilyInfo importedProductKindFamily = _familyCreator.CreateImportedProductKindFamily();
			IfcFamilyInfo ifcGlobalIdFamily = _familyCreator.CreateIfcGlobalIdFamily(ifcGlobalId);
			return ConstantDictionary.Create<FamilyFacadeId, IfcFamilyInfo>((productNameFamily.FacadeId, productNameFamily), (importedProductKindFamily.FacadeId, importedProductKindFamily), (ifcGlobalIdFamily.FacadeId, ifcGlobalIdFamily));
		}

		public ConstantDictionary<FamilyFacadeId, IfcFamilyInfo> GetInstanceFamilies(ObjectInstanceDataTransferObject instanceDto, IfcGuid ifcGlobalId, Classification classification, SpatialInfo spatialInfo)
		{
			ThrowIf.Argument.IsNull(instanceDto, "instanceDto");
			ThrowIf.Argument.IsNull(spatialInfo, "spatialInfo");
			ObjectTypeDataTransferObject? objectType = instanceDto.ObjectType;
			// Typeless instances get an empty list here, so only the instance's own mapped
			// families can override the predefined ones.
			ConstantList<IfcFamilyInfo> typeMappedFamilies = ((objectType == null) ? ConstantList<IfcFamilyInfo>.Empty : GetTypeMappedFamilies(objectType, instanceDto.IfcObjectClass));
			// Precedence runs from lowest to highest: predefined families, then type-mapped
			// families, then families mapped from the instance's own property sets.
			return OverrideWithMappedFamilies(CreateInstancePredefinedFamilies(instanceDto, ifcGlobalId, classification, spatialInfo), typeMappedFamilies, _objectFamiliesMapper.MapToFamilies(instanceDto.PropertySets.ToReadOnly(), instanceDto.IfcObjectClass));
		}

		/// <summary>
		/// The global id family is built from IfcGuid.Empty, not from the guid registered for this
		/// typeless component.
		/// </summary>
		public ConstantDictionary<FamilyFacadeId, IfcFamilyInfo> GetTypelessComponentFamilies(IfcObjectClass ifcObjectClass)
		{
			IfcFamilyInfo productNameFamily = _familyCreator.CreateProductNameFamily(ifcObjectClass.Name);
			IfcFamilyInfo ifcGlobalIdFamily = _familyCreator.CreateIfcGlobalIdFamily(IfcGuid.Empty);
			return ConstantDictionary.Create<FamilyFacadeId, IfcFamilyInfo>((productNameFamily.FacadeId, productNameFamily), (ifcGlobalIdFamily.FacadeId, ifcGlobalIdFamily));
		}

		/// <summary>
		/// Calls the mapper at most once per (type, instance class) key and reuses the stored list
		/// afterwards.
		/// </summary>
		private ConstantList<IfcFamilyInfo> GetTypeMappedFamilies(ObjectTypeDataTransferObject typeDto, IfcObjectClass instanceIfcObjectClass)
		{
			TypeFamiliesForClass key = new TypeFamiliesForClass(typeDto, instanceIfcObjectClass);
			if (!_typeMappedFamilies.TryGetValue(key, out var families))
			{
				families = _objectFamiliesMapper.MapToFamilies(typeDto.PropertySets.ToReadOnly(), instanceIfcObjectClass);
				_typeMappedFamilies.Add(key, families);
			}
			return families;
		}

		/// <summary>
		/// Produces five to seven families in this order: product name, global id, imported kind,
		/// optional building, classification, optional level, placement.
		/// </summary>
		private List<IfcFamilyInfo> CreateInstancePredefinedFamilies(ObjectInstanceDataTransferObject instanceDto, IfcGuid ifcGlobalId, Classification classification, SpatialInfo spatialInfo)
		{
			List<IfcFamilyInfo> families = new List<IfcFamilyInfo>
			{
				_familyCreator.CreateProductNameFamily(GetProductName(instanceDto)),
				_familyCreator.CreateIfcGlobalIdFamily(ifcGlobalId),
				_familyCreator.CreateImportedProductKindFamily()
			};
			BuildingDto? building = instanceDto.Building;
			if (building != null)
			{
				families.Add(_familyCreator.CreateBuildingFamily(building.Name));
			}
			// The discipline is resolved through the shared classification cache and stored in the
			// classification family together with the classification.
			Discipline discipline = _instanceClassificationCache.GetOrAddDiscipline(classification);
			IfcFamilyInfo classificationFamily = _familyCreator.CreateClassificationFamily(classification, discipline);
			families.Add(classificationFamily);
			LevelInfo? level = spatialInfo.Level;
			if (level != null)
			{
				families.Add(_familyCreator.CreateLevelFamily(level.Name, level.Label, level.Boundary));
			}
			families.Add(_familyCreator.CreatePlacementFamily(spatialInfo.Placement));
			return families;
		}

		/// <summary>
		/// A null or empty instance name falls back to the IFC class name.
		/// </summary>
		private static string GetProductName(ObjectInstanceDataTransferObject instanceDto)
		{
			if (!string.IsNullOrEmpty(instanceDto.InstanceName))
			{
				return instanceDto.InstanceName;
			}
			return instanceDto.IfcObjectClass.Name;
		}

		/// <summary>
		/// The capacity is the sum of the three counts, an upper bound since overrides on shared
		/// facade ids do not add entries. Predefined families are inserted with Add before any
		/// override.
		/// </summary>
		private static ConstantDictionary<FamilyFacadeId, IfcFamilyInfo> OverrideWithMappedFamilies(ReadOnlyList<IfcFamilyInfo> predefinedFamilies, ReadOnlyList<IfcFamilyInfo> typeMappedFamilies, ReadOnlyList<IfcFamilyInfo> instanceMappedFamilies)
		{
			ConstantDictionary<FamilyFacadeId, IfcFamilyInfo>.Builder builder = ConstantDictionary.CreateBuilder<FamilyFacadeId, IfcFamilyInfo>(predefinedFamilies.Count + typeMappedFamilies.Count + instanceMappedFamilies.Count);
			foreach (IfcFamilyInfo predefinedFamily in predefinedFamilies)
			{
				builder.Add(predefinedFamily.FacadeId, predefinedFamily);
			}
			// Instance mappings run last, so their values win. For example, if the predefined
			// family has field F="Wall-01", the type mapping sets F="Basic" and G=5, and the
			// instance mapping sets F="W1", the result is F="W1" and G=5.
			OverrideFamilies(ref builder, typeMappedFamilies);
			OverrideFamilies(ref builder, instanceMappedFamilies);
			return builder.MoveToConstant();
		}

		/// <summary>
		/// The builder is passed by ref so the updates land in the caller's builder.
		/// </summary>
		private static void OverrideFamilies(ref ConstantDictionary<FamilyFacadeId, IfcFamilyInfo>.Builder families, ReadOnlyList<IfcFamilyInfo> mappedFamilies)
		{
			foreach (IfcFamilyInfo mappedFamily in mappedFamilies)
			{
				FamilyFacadeId facadeId = mappedFamily.FacadeId;
				if (families.TryGetValue(facadeId, out var existingFamily))
				{
					// For an existing facade id, the families are merged field by field instead of
					// replacing the whole family.
					families[facadeId] = OverrideValues(existingFamily, mappedFamily);
				}
				else
				{
					// A facade id not seen before is added with the mapped family as is.
					families[facadeId] = mappedFamily;
				}
			}
		}

		/// <summary>
		/// Starts from the existing family's values, overwrites every field the mapped family sets,
		/// and takes the mapped family's description. For example, {a:1,b:2} overridden by {b:3}
		/// gives {a:1,b:3}.
		/// </summary>
		private static IfcFamilyInfo OverrideValues(IfcFamilyInfo family, IfcFamilyInfo mappedFamily)
		{
			ConstantDictionary<DataValueFieldId, object>.Builder builder = ConstantDictionary.CreateBuilder(family.PropertyValuesByDataValueFieldId.AsReadOnly());
			foreach (KeyValuePair<DataValueFieldId, object> item in mappedFamily.PropertyValuesByDataValueFieldId)
			{
				(DataValueFieldId fieldId, object value) = item;
				builder[fieldId] = value;
			}
			return new IfcFamilyInfo(mappedFamily.FamilyDescription, builder.MoveToConstant());
		}
	}

	/// <summary>
	/// Turns shell DTOs into graphic shells, getting each mesh from the compressed mesh provider
	/// and expressing each transform relative to a given placement.
	/// </summary>
	private sealed class GraphicShellsProvider
	{
		private readonly CompressedMeshProvider _compressedMeshProvider;

		public GraphicShellsProvider(CompressedMeshProvider compressedMeshProvider)
		{
			ThrowIf.Argument.IsNull(compressedMeshProvider, "compressedMeshProvider");
			_compressedMeshProvider = compressedMeshProvider;
		}

		public ConstantList<IfcGraphicShellInfo> GetGraphicShells(ReadOnlyList<TransformedShellEntityDataTransferObject> shellDtos, TransformationMatrix placement)
		{
			ThrowIf.Argument.IsStructNotInitialized(shellDtos.IsValid, "shellDtos");
			ThrowIf.Argument.IsNull(placement, "placement");
			// Computed once per call and applied to every shell of the instance.
			TransformationMatrix inverse = placement.Inverse();
			ConstantList<IfcGraphicShellInfo>.Builder builder = ConstantList.CreateBuilder<IfcGraphicShellInfo>(shellDtos.Count);
			foreach (TransformedShellEntityDataTransferObject shellDto in shellDtos)
			{
				TransformedShellEntity transformedShellEntity = shellDto.ToTransformedShellEntity();
				// Multiplying the inverse placement by the shell transform expresses the shell
				// relative to the instance placement chosen in SpatialInfo, while the shell colour
				// passes through unchanged.
				IfcGraphicShellInfo graphicShell = new IfcGraphicShellInfo(_compressedMeshProvider.GetOrCreateCompressedMesh(transformedShellEntity.Entity.Mesh), transformedShellEntity.Entity.Color, inverse * transformedShellEntity.Transformation);
				builder.Add(graphicShell);
			}
			return builder.MoveToConstant();
		}
	}
}
