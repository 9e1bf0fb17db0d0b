/*
 * Reads an IFC file through xBIM and turns it into transfer objects. The constructor opens the
 * store and builds a single-threaded geometry context. After that, GetShellEntities returns mesh
 * shells for every IIfcObject. StructureEntities builds the object instances first and then uses
 * their index map to record parent links for aggregation, spatial containment, group assignment,
 * and voids and fills. The importer owns the store, which Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Extensions;
using Xbim.Common;
using Xbim.Common.Step21;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Eldeza.ModelsRepository.DataProvider;
using Xbim.ModelGeometry.Scene;
using Eldeza.IfcImport.Primitives;
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Implementation;

namespace Eldeza.IfcImportTool.Xbim5
{
    public sealed class IfcImporter : IDisposable, IIfcImporter
    {
        /// <summary>
        /// The importer owns this store; Dispose releases it, or CreateContext does if building the
        /// context fails.
        /// </summary>
        private readonly IfcStore _xbimModel;
        private readonly Xbim3DModelContext _xbim3DModelContext;
        private readonly IEldezaTypesProvider _typesProvider;
        private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;

        public IfcImporter(string filePath)
        {
            Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));
            _typesProvider = new EldezaTypesProvider();
            _typeDefinitionSchema = TypeDefinitionSchemaFactory.Create(_typesProvider);
            // The store must be opened before CreateContext, which reads _xbimModel. An exception
            // from Open propagates unwrapped.
            _xbimModel = IfcModelProvider.Open(filePath, EditorCredentialsProvider.Provide());
            _xbim3DModelContext = CreateContext();
        }

        public void Dispose()
        {
            _xbimModel.Dispose();
        }

        public IfcProjectDataTransferObject StructureEntities()
        {
            try
            {
                // Objects must be built first, because BuildRelations looks up IFC entities by the
                // indices assigned in this step.
                ObjectInstanceBuilder objectBuilder = BuildObjectInstances();
                (Dictionary<int, int> directAggregationIndices, Dictionary<int, int> spatialAggregationIndices,
                    Dictionary<int, int> groupAggregationIndices, Dictionary<int, int> voidAggregationIndices) =
                    BuildRelations(objectBuilder.ObjectIndices);
                // SingleOrDefault throws when the file has more than one project, and the catch
                // below turns that into IfcFileInvalidException. A file with no project gets an
                // empty GUID.
                IIfcProject? ifcProject = _xbimModel.Instances.OfType<IIfcProject>().SingleOrDefault();
                return new IfcProjectDataTransferObject(
                    ifcProject is not null
                        ? new StringIfcGuid(ifcProject.GlobalId)
                        : StringIfcGuid.Empty,
                    IfcVersionConverter.GetVersion(_xbimModel),
                    objectBuilder.TransferObjects,
                    Array.Empty<string>(),
                    directAggregationIndices,
                    spatialAggregationIndices,
                    groupAggregationIndices, voidAggregationIndices);
            }
            catch (FromIfcValueConversionOverflowException)
            {
                // Overflow errors from value conversion keep their own type instead of being
                // wrapped.
                throw;
            }
            catch (Exception ex)
            {
                // Every other exception is reported as an invalid file, with the original as the
                // inner exception. This includes the NotSupportedException that
                // CreateUnitFactorProvider throws for an unhandled schema.
                throw new IfcFileInvalidException(ex.Message, ex);
            }
        }

        public TransformedGraphicViewDataTransferObject GetShellEntities()
        {
            // A new converter and mesh extractor are built on each call. Exceptions here are not
            // wrapped, unlike in StructureEntities.
            IfcPrimitivesConverter converter = new(_xbimModel);
            MeshExtractor meshExtractor = new(new MeshBuilder(converter), converter, _xbimModel, _xbim3DModelContext);
            return new TransformedGraphicViewDataTransferObject(
                _xbimModel.Instances.OfType<IIfcObject>().SelectMany(meshExtractor.ToShellEntities).ToList());
        }

        private Xbim3DModelContext CreateContext()
        {
            Xbim3DModelContext value;
            try
            {
                value = new Xbim3DModelContext(_xbimModel)
                {
                    MaxThreads = 1
                };
                // CreateContext generates the model geometry on the single thread allowed above.
                // If it fails, the store is disposed, because the constructor will not complete
                // and no caller will hold a reference to release it.
                value.CreateContext();
            }
            catch (Exception exception)
            {
                _xbimModel.Dispose();
                throw new IfcFileInvalidException(exception.Message, exception);
            }
            return value;
        }

        private ObjectInstanceBuilder BuildObjectInstances()
        {
            // The property provider receives the unit factor provider chosen for the model's
            // schema.
            PropertyDataTransferObjectProvider dataTransferObjectProvider = new(
                _typeDefinitionSchema,
                new PropertyConverters.FromIfcProperty.FromIfcValueConvertersSchema(_typesProvider),
                CreateUnitFactorProvider(_xbimModel));
            PropertySetBuilder propertySetBuilder = new(new IfcPropertyConverter(_typeDefinitionSchema,
                dataTransferObjectProvider));
            IfcPrimitivesConverter converter = new(_xbimModel);
            // One converter and one mesh extractor are shared by the type builder and the object
            // builder.
            MeshExtractor meshExtractor = new(new MeshBuilder(converter), converter, _xbimModel, _xbim3DModelContext);
            TypeObjectBuilder typeObjectBuilder = new(propertySetBuilder, meshExtractor);
            ObjectInstanceBuilder objectBuilder = new(propertySetBuilder, typeObjectBuilder, converter,
                meshExtractor, dataTransferObjectProvider);
            foreach (IIfcObject instance in _xbimModel.Instances.OfType<IIfcObject>())
            {
                // Each IIfcObject is passed once, and the builder accumulates TransferObjects and
                // the ObjectIndices map that BuildRelations reads later.
                objectBuilder.BuildObject(instance);
            }
            return objectBuilder;
        }

        private static UnitFactorProvider CreateUnitFactorProvider(IfcStore model)
        {
            // Only IFC2x3 and IFC4 are handled, and any other schema version throws
            // NotSupportedException.
            UnitFactorProvider unitFactorProvider = model.SchemaVersion switch
            {
                XbimSchemaVersion.Ifc2X3 => new Ifc2X3UnitFactorProvider(model),
                XbimSchemaVersion.Ifc4 => new Ifc4UnitFactorProvider(model),
                _ => throw new NotSupportedException($"Import from schema '{model.SchemaVersion}' is not supported.")
            };
            return unitFactorProvider;
        }

        /// <summary>
        /// Each returned map goes from a child's index to its parent's index, and only entities
        /// present in instanceToIndex are recorded. A later relation overwrites an earlier one for
        /// the same child. Voids and fills share one map: a wall at index 3, voided by an opening
        /// at 7 that a door at 9 fills, gives {7: 3, 9: 7}.
        /// </summary>
        private (Dictionary<int, int> aggregationIndices, Dictionary<int, int> spatialAggregationIndices,
            Dictionary<int, int> groupAggregationIndices, Dictionary<int, int> fillsAndVoidsAggregationIndices)
            BuildRelations(ReadOnlyDictionary<IIfcObjectDefinition, int> instanceToIndex)
        {
            var aggregationIndices = new Dictionary<int, int>();
            foreach (IIfcRelAggregates relation in _xbimModel.Instances.OfType<IIfcRelAggregates>())
            {
                IIfcObjectDefinition relatingObject = relation.RelatingObject;
                var relatedObjects = relation.RelatedObjects;
                AddOneToManyRelations(aggregationIndices, relatingObject, relatedObjects, instanceToIndex);
            }
            var spatialAggregationIndices = new Dictionary<int, int>();
            foreach (IIfcRelContainedInSpatialStructure relation in _xbimModel.Instances
                         .OfType<IIfcRelContainedInSpatialStructure>())
            {
                IIfcSpatialElement relatingObject = relation.RelatingStructure;
                var relatedObjects = relation.RelatedElements;
                AddOneToManyRelations(spatialAggregationIndices, relatingObject, relatedObjects, instanceToIndex);
            }
            var groupAggregationIndices = new Dictionary<int, int>();
            foreach (IIfcRelAssignsToGroup relation in _xbimModel.Instances.OfType<IIfcRelAssignsToGroup>())
            {
                IIfcGroup relatingObject = relation.RelatingGroup;
                var relatedObjects = relation.RelatedObjects;
                AddOneToManyRelations(groupAggregationIndices, relatingObject, relatedObjects, instanceToIndex);
            }
            var fillsAndVoidsAggregationIndices = new Dictionary<int, int>();
            foreach (IIfcRelVoidsElement relation in _xbimModel.Instances.OfType<IIfcRelVoidsElement>())
            {
                IIfcElement relatingObject1 = relation.RelatingBuildingElement;
                IIfcFeatureElementSubtraction relatedObject1 = relation.RelatedOpeningElement;
                // For voids, the opening is the child and the host element is the parent.
                AddFillsOrVoidsRelation(fillsAndVoidsAggregationIndices, relatingObject1, relatedObject1, instanceToIndex);
            }
            foreach (IIfcRelFillsElement relation in _xbimModel.Instances.OfType<IIfcRelFillsElement>())
            {
                IIfcOpeningElement relatingObject2 = relation.RelatingOpeningElement;
                IIfcElement relatedObject2 = relation.RelatedBuildingElement;
                // For fills, the filling element is the child and the opening is the parent.
                AddFillsOrVoidsRelation(fillsAndVoidsAggregationIndices, relatingObject2, relatedObject2, instanceToIndex);
            }
            return (aggregationIndices, spatialAggregationIndices, groupAggregationIndices, fillsAndVoidsAggregationIndices);
        }

        /// <summary>
        /// Links every indexed member of relatedObjects to the relating object's index. Nothing is
        /// added if the relating object is not indexed or the set is null, and unindexed members
        /// are skipped.
        /// </summary>
        private static void AddOneToManyRelations<TRelated>(Dictionary<int, int> relations,
            IIfcObjectDefinition relatingObject, IItemSet<TRelated> relatedObjects,
            ReadOnlyDictionary<IIfcObjectDefinition, int> instanceToIndex)
            where TRelated : IIfcObjectDefinition
        {
            if (!TryGetIndex(relatingObject, instanceToIndex, out int index))
            {
                return;
            }
            if (relatedObjects is null)
            {
                return;
            }
            for (var i = 0; i < relatedObjects.Count; ++i)
            {
                TRelated obj = relatedObjects[i];
                if (instanceToIndex.TryGetValue(obj, out var objIndex))
                {
                    // A child listed under several relations of the same kind keeps the parent
                    // written last.
                    relations[objIndex] = index;
                }
            }
        }

        private static void AddFillsOrVoidsRelation(Dictionary<int, int> relations,
            IIfcObjectDefinition relatingObject, IIfcObjectDefinition relatedObject,
            ReadOnlyDictionary<IIfcObjectDefinition, int> instanceToIndex)
        {
            // Both ends must be indexed; otherwise the relation is dropped without notice.
            if (TryGetIndex(relatingObject, instanceToIndex, out var relatingIndex) &&
                TryGetIndex(relatedObject, instanceToIndex, out var relatedIndex))
            {
                relations[relatedIndex] = relatingIndex;
            }
        }

        /// <summary>
        /// Returns false with an index of -1 for a null object or one missing from the map.
        /// </summary>
        private static bool TryGetIndex(IIfcObjectDefinition? @object,
            ReadOnlyDictionary<IIfcObjectDefinition, int> instanceToIndex, out int relatingIndex)
        {
            if (@object is null || !instanceToIndex.TryGetValue(@object, out relatingIndex))
            {
                relatingIndex = -1;
                return false;
            }
            return true;
        }
    }
}
