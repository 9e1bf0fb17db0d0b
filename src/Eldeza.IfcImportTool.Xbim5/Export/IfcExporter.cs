/*
 * Builds an IFC model from a project transfer object and saves it to a file.
 * ExportIfcProjectToFile opens a scope that holds the xbim store, one transaction and a
 * schema-specific project builder. It then creates one builder per object instance, keyed by the
 * instance's list position, and links them in fixed steps: spatial containment, aggregation,
 * default placement and system assignment. It commits the transaction and saves. The scope's
 * dictionaries and its ProductsWithParent set are shared by every step. Each step skips a child
 * that is already parented, so the order of the steps decides which parent a product ends up
 * under.
 */
using Eldeza.Core.Container;
using Eldeza.Core.Container.Implementation;
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.IfcImport.Primitives;
using Eldeza.IfcImportTool.Xbim5.Export.IfcStructureBuilders;
using Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty;
using Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Serialization.Implementation;
using Xbim.Common;
using Xbim.Common.Step21;
using Xbim.Ifc;
using Xbim.IO;

namespace Eldeza.IfcImportTool.Xbim5.Export;

public sealed class IfcExporter
{
    /// <summary>
    /// Label passed to BeginTransaction; every entity of the export is created inside this single
    /// transaction.
    /// </summary>
    private const string TransactionName = "Initialise Model";

    private readonly XbimSchemaVersion _schemaVersion;
    private readonly Func<IfcStore, StringIfcGuid, IIfcProjectBuilder> _projectBuilderFactory;

    public IfcExporter(XbimSchemaVersion schemaVersion)
    {
        _schemaVersion = schemaVersion;
        // The schema is resolved once per exporter, so an unsupported version throws here rather
        // than at export time.
        _projectBuilderFactory = GetProjectBuilderFactory(schemaVersion, new EldezaTypesProvider());
    }

    public void ExportIfcProjectToFile(string filePath, IfcProjectDataTransferObject data)
    {
        Guard.ThrowIf.Argument.IsNull(filePath);
        Guard.ThrowIf.Argument.IsNull(data);

        using ProjectExportScope projectExportScope = BeginProjectExport(data.IfcProjectGuid);

        // Must run before any relation step, because those steps find builders only by the index
        // registered here.
        CreateObjectInstances(projectExportScope, data.ObjectInstances);

        // Containment runs before aggregation, so a child placed in a storey here is skipped by
        // the aggregation step even if it also has an aggregation parent.
        AddSpatialContainmentRelations(projectExportScope, data.ContainedInRelations);
        AddAggregationRelations(projectExportScope, data.DecomposesRelations);

        // Orphan storeys are parented before the site step, which handles only buildings, spaces
        // and elements. Every storey therefore ends up under some building.
        AddStoreysWithoutParentToDefaultBuilding(projectExportScope);
        AddProductsWithoutParentToSite(projectExportScope);

        // System assignment neither reads nor updates ProductsWithParent, so an element can sit in
        // both a spatial parent and a system.
        AddSystemAssignmentRelations(projectExportScope, data.AssignsToGroupRelations);

        // Commit comes before SaveAs so that the saved file contains the entities created in the
        // transaction.
        projectExportScope.Transaction.Commit();

        projectExportScope.Model.SaveAs(filePath);
    }

    /// <summary>
    /// Returns a factory rather than a builder because a builder needs the model, which exists only
    /// once an export begins. The value converters are created once and shared by every builder the
    /// factory makes. The unit factor provider and the property converter are built per model.
    /// </summary>
    private static Func<IfcStore, StringIfcGuid, IIfcProjectBuilder> GetProjectBuilderFactory(
        XbimSchemaVersion schemaVersion,
        IEldezaTypesProvider typesProvider)
    {
        switch (schemaVersion)
        {
            case XbimSchemaVersion.Ifc2X3:
            {
                var valueConverters = new ToIfc2X3ValueConvertersSchema(typesProvider);

                return (model, projectGuid) => new Ifc2X3ProjectBuilder(
                    model,
                    projectGuid,
                    valueConverters,
                    propertyConverter: CreatePropertyConverter(
                        typesProvider,
                        new Ifc2X3UnitFactorProvider(model)));
            }

            case XbimSchemaVersion.Ifc4:
            {
                var valueConverters = new ToIfc4ValueConvertersSchema(typesProvider);

                return (model, projectGuid) => new Ifc4ProjectBuilder(
                    model,
                    projectGuid,
                    valueConverters,
                    propertyConverter: CreatePropertyConverter(
                        typesProvider,
                        new Ifc4UnitFactorProvider(model)));
            }

            default:
                throw new NotSupportedException($"Export to schema '{schemaVersion}' is not supported.");
        }
    }

    /// <summary>
    /// The same type definition schema instance is given to both the transfer object provider and
    /// the converter.
    /// </summary>
    private static IfcPropertyConverter CreatePropertyConverter(
        IEldezaTypesProvider typesProvider,
        UnitFactorProvider unitFactorProvider)
    {
        IConcurrentTypeDefinitionSchema typeDefinitionSchema = TypeDefinitionSchemaFactory.Create(typesProvider);
        var valueConverters = new FromIfcValueConvertersSchema(typesProvider);

        var propertyDataTransferObjectProvider = new PropertyDataTransferObjectProvider(
            typeDefinitionSchema,
            valueConverters,
            unitFactorProvider);

        return new IfcPropertyConverter(typeDefinitionSchema, propertyDataTransferObjectProvider);
    }

    /// <summary>
    /// Order matters: the model must exist before a transaction can be opened on it, and the
    /// project builder is created only once both are available.
    /// </summary>
    private ProjectExportScope BeginProjectExport(StringIfcGuid projectGuid)
    {
        var credentials = EditorCredentialsProvider.Provide();
        IfcStore model = IfcModelProvider.Create(credentials, _schemaVersion);
        ITransaction transaction = model.BeginTransaction(TransactionName);

        IIfcProjectBuilder projectBuilder = _projectBuilderFactory.Invoke(model, projectGuid);

        return new ProjectExportScope(model, transaction, projectBuilder);
    }

    /// <summary>
    /// The loop index i is the instance's position in the list, and the integer keys and values in
    /// the relation dictionaries refer to these positions.
    /// </summary>
    private static void CreateObjectInstances(
        in ProjectExportScope projectExportScope,
        IReadOnlyList<ObjectInstanceDataTransferObject> objectInstances)
    {
        for (int i = 0; i < objectInstances.Count; i++)
        {
            CreateObjectInstance(projectExportScope, new ObjectInstanceIndex(i), objectInstances[i]);
        }
    }

    private static void CreateObjectInstance(
        in ProjectExportScope projectExportScope,
        ObjectInstanceIndex index,
        ObjectInstanceDataTransferObject objectInstance)
    {
        IIfcProjectBuilder project = projectExportScope.Project;

        // The patterns are tested top to bottom, so an instance that has, say, both System and
        // Room set is treated as a system only. Systems receive no shapes or property sets.
        switch (objectInstance)
        {
            case { System: SystemDto system }:
            {
                projectExportScope.Systems.Add(index, project.CreateSystem(system.Name));
                break;
            }

            case { Room: RoomDto room }:
            {
                IIfcSpaceBuilder space = project.CreateSpace(room, objectInstance.IfcGlobalId, objectInstance.Transformation);
                AddShapes(space, objectInstance.Shells);
                // Spaces, storeys and buildings get the type's property sets merged into their
                // own, because no type object is assigned to them.
                AddPropertySets(space, MergeTypeAndInstancePropertySets(objectInstance));

                projectExportScope.Spaces.Add(index, space);
                break;
            }

            case { Level: LevelDto level }:
            {
                IIfcStoreyBuilder storey = project.CreateStorey(level, objectInstance.IfcGlobalId, objectInstance.Transformation);
                AddShapes(storey, objectInstance.Shells);
                AddPropertySets(storey, MergeTypeAndInstancePropertySets(objectInstance));

                projectExportScope.Storeys.Add(index, storey);
                break;
            }

            case { Building: BuildingDto building }:
            {
                IIfcBuildingBuilder buildingStructure = project.CreateBuilding(building, objectInstance.IfcGlobalId, objectInstance.Transformation);
                AddShapes(buildingStructure, objectInstance.Shells);
                AddPropertySets(buildingStructure, MergeTypeAndInstancePropertySets(objectInstance));

                projectExportScope.Buildings.Add(index, buildingStructure);
                break;
            }

            default:
            {
                IIfcElementBuilder element = project.CreateElement(
                    objectInstance.IfcObjectClass.Name,
                    objectInstance.InstanceName,
                    objectInstance.IfcGlobalId,
                    objectInstance.Transformation);

                AddShapes(element, objectInstance.Shells);
                // Elements get only their own property sets here; type-level sets travel with the
                // type object assigned below.
                AddPropertySets(element, objectInstance.PropertySets);

                if (objectInstance.ObjectType != null)
                {
                    // The type builder is obtained from the project and assigned to this element.
                    project
                        .GetOrCreateType(objectInstance.ObjectType)
                        .AssignTo(element);
                }

                projectExportScope.Elements.Add(index, element);
                break;
            }
        }
    }

    private static void AddShapes(
        IIfcProductBuilder product,
        IReadOnlyList<TransformedShellEntityDataTransferObject> shells)
    {
        foreach (TransformedShellEntityDataTransferObject shell in shells)
        {
            product.AddShape(shell.Shell.Mesh, shell.Shell.Color, shell.Transformation);
        }
    }

    private static void AddPropertySets(
        IIfcProductBuilder product,
        IReadOnlyList<PropertySetDataTransferObject> propertySets)
    {
        foreach (PropertySetDataTransferObject propertySet in propertySets)
        {
            product.AddPropertySet(propertySet);
        }
    }

    /// <summary>
    /// With no object type, the instance's own list is returned unchanged; otherwise
    /// PropertySetsMerger combines the type's sets with the instance's sets.
    /// </summary>
    private static IReadOnlyList<PropertySetDataTransferObject> MergeTypeAndInstancePropertySets(
        ObjectInstanceDataTransferObject objectInstance)
    {
        ObjectTypeDataTransferObject? objectType = objectInstance.ObjectType;

        if (objectType is null)
        {
            return objectInstance.PropertySets;
        }

        return PropertySetsMerger.Merge(objectType.PropertySets, objectInstance.PropertySets);
    }

    /// <summary>
    /// Each entry maps a child index to a parent index. Only storey parents with element or space
    /// children are linked; any other pair is ignored. Example: for {5: 2}, where 2 is a storey and
    /// 5 an element, the element is added to the storey and index 5 is marked as parented.
    /// </summary>
    private static void AddSpatialContainmentRelations(
        in ProjectExportScope projectExportScope,
        IReadOnlyDictionary<int, int> relations)
    {
        foreach ((int child, int parent) in relations)
        {
            var childIndex = new ObjectInstanceIndex(child);

            if (!projectExportScope.ProductsWithParent.Contains(childIndex) &&
                projectExportScope.Storeys.TryGetValue(new ObjectInstanceIndex(parent), out IIfcStoreyBuilder? storey))
            {
                if (projectExportScope.Elements.TryGetValue(childIndex, out IIfcElementBuilder? childElement))
                {
                    storey.AddElement(childElement);
                    projectExportScope.ProductsWithParent.Add(childIndex);
                }
                else if (projectExportScope.Spaces.TryGetValue(childIndex, out IIfcSpaceBuilder? childSpace))
                {
                    storey.AddSpace(childSpace);
                    projectExportScope.ProductsWithParent.Add(childIndex);
                }
            }
        }
    }

    /// <summary>
    /// Links only building-to-storey and element-to-element pairs. Any other pair, such as a space
    /// parent, is ignored, and children already marked by containment are skipped.
    /// </summary>
    private static void AddAggregationRelations(
        in ProjectExportScope projectExportScope,
        IReadOnlyDictionary<int, int> relations)
    {
        foreach ((int child, int parent) in relations)
        {
            var childIndex = new ObjectInstanceIndex(child);
            var parentIndex = new ObjectInstanceIndex(parent);

            if (!projectExportScope.ProductsWithParent.Contains(childIndex))
            {
                if (projectExportScope.Buildings.TryGetValue(parentIndex, out IIfcBuildingBuilder? parentBuilding) &&
                    projectExportScope.Storeys.TryGetValue(childIndex, out IIfcStoreyBuilder? childStorey))
                {
                    parentBuilding.AddStorey(childStorey);
                    projectExportScope.ProductsWithParent.Add(childIndex);
                }
                else if (projectExportScope.Elements.TryGetValue(parentIndex, out IIfcElementBuilder? parentElement) &&
                    projectExportScope.Elements.TryGetValue(childIndex, out IIfcElementBuilder? childElement))
                {
                    parentElement.AddPart(childElement);
                    projectExportScope.ProductsWithParent.Add(childIndex);
                }
            }
        }
    }

    private static void AddStoreysWithoutParentToDefaultBuilding(in ProjectExportScope projectExportScope)
    {
        // The project is copied into a local because the lambda below cannot capture an in
        // parameter of ref struct type.
        IIfcProjectBuilder project = projectExportScope.Project;
        IIfcBuildingBuilder? defaultBuilding = null;

        AddProductsWithoutParent(projectExportScope.Storeys, projectExportScope.ProductsWithParent, storey =>
        {
            // The default building is created lazily, so it appears only if at least one storey is
            // unparented. For example, three orphan storeys produce one building holding all
            // three.
            defaultBuilding ??= CreateDefaultBuilding(project);
            defaultBuilding.AddStorey(storey);
        });
    }

    /// <summary>
    /// The global id is hashed from a fixed string, so every export gives the default building the
    /// same id. The building is attached to the site here and is never registered in Buildings, so
    /// the site step cannot add it a second time.
    /// </summary>
    private static IIfcBuildingBuilder CreateDefaultBuilding(IIfcProjectBuilder project)
    {
        IIfcBuildingBuilder building = project.CreateBuilding(
            new BuildingDto("Default Building"),
            IfcGlobalIdCreator.CreateFromString("Default Building"),
            TransformationDataTransferObject.Identity);

        project.SiteBuilder.AddBuilding(building);

        return building;
    }

    /// <summary>
    /// Storeys are absent from this step because the default-building step has already marked every
    /// storey as parented.
    /// </summary>
    private static void AddProductsWithoutParentToSite(in ProjectExportScope projectExportScope)
    {
        IIfcSiteBuilder site = projectExportScope.Project.SiteBuilder;

        AddProductsWithoutParent(
            projectExportScope.Buildings,
            projectExportScope.ProductsWithParent,
            addToParent: site.AddBuilding);

        AddProductsWithoutParent(
            projectExportScope.Spaces,
            projectExportScope.ProductsWithParent,
            addToParent: site.AddSpace);

        AddProductsWithoutParent(
            projectExportScope.Elements,
            projectExportScope.ProductsWithParent,
            addToParent: site.AddElement);
    }

    private static void AddProductsWithoutParent<TProduct>(
        IReadOnlyDictionary<ObjectInstanceIndex, TProduct> products,
        ISet<ObjectInstanceIndex> productsWithParent,
        Action<TProduct> addToParent)
    {
        foreach ((ObjectInstanceIndex index, TProduct product) in products)
        {
            // HashSet.Add returns false for an index that is already present, so checking and
            // marking happen in one call. Every product passed to addToParent ends up marked.
            if (productsWithParent.Add(index))
            {
                addToParent(product);
            }
        }
    }

    /// <summary>
    /// Only system-parent and element-child pairs are linked; other kinds of parent or child are
    /// ignored.
    /// </summary>
    private static void AddSystemAssignmentRelations(
        in ProjectExportScope projectExportScope,
        IReadOnlyDictionary<int, int> relations)
    {
        foreach ((int child, int parent) in relations)
        {
            if (projectExportScope.Systems.TryGetValue(new ObjectInstanceIndex(parent), out IIfcSystemBuilder? parentSystem) &&
                projectExportScope.Elements.TryGetValue(new ObjectInstanceIndex(child), out IIfcElementBuilder? childElement))
            {
                parentSystem.AddElement(childElement);
            }
        }
    }

    /// <summary>
    /// A ref struct lives only on the stack and cannot be captured by lambdas. The using statement
    /// finds its Dispose method by pattern, without an interface.
    /// </summary>
    private readonly ref struct ProjectExportScope
    {
        public ProjectExportScope(
            IfcStore model,
            ITransaction transaction,
            IIfcProjectBuilder project)
        {
            Guard.ThrowIf.Argument.IsNull(model);
            Guard.ThrowIf.Argument.IsNull(transaction);
            Guard.ThrowIf.Argument.IsNull(project);

            Model = model;
            Transaction = transaction;
            Project = project;

            Buildings = new();
            Storeys = new();
            Spaces = new();
            Elements = new();
            Systems = new();
            ProductsWithParent = new();
        }

        public IfcStore Model { get; }

        public ITransaction Transaction { get; }

        public IIfcProjectBuilder Project { get; }

        public Dictionary<ObjectInstanceIndex, IIfcBuildingBuilder> Buildings { get; }

        public Dictionary<ObjectInstanceIndex, IIfcStoreyBuilder> Storeys { get; }

        public Dictionary<ObjectInstanceIndex, IIfcSpaceBuilder> Spaces { get; }

        public Dictionary<ObjectInstanceIndex, IIfcElementBuilder> Elements { get; }

        public Dictionary<ObjectInstanceIndex, IIfcSystemBuilder> Systems { get; }

        public HashSet<ObjectInstanceIndex> ProductsWithParent { get; }

        /// <summary>
        /// The transaction is disposed before the model it belongs to.
        /// </summary>
        public void Dispose()
        {
            Transaction.Dispose();
            Model.Dispose();
        }
    }

    /// <summary>
    /// Wraps a list position so that it cannot be confused with a raw int. Record struct equality
    /// over _value makes it usable as a dictionary and set key.
    /// </summary>
    private readonly record struct ObjectInstanceIndex
    {
        private readonly int _value;

        public ObjectInstanceIndex(int value)
        {
            _value = value;
        }
    }
}
