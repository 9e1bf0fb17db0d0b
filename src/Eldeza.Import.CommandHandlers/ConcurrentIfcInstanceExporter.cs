/*
 * Exports one product instance as an IFC object and returns its collapsed transformation for use
 * by the caller. It creates an object builder keyed by the instance id, with a GUID derived from
 * that id, and records the instance id as a property. Its placement is set to the parent's
 * collapsed transformation composed with the instance's space transformation. An object type,
 * built through a per-product cache, is attached. The method registers the context's matching
 * rules, runs the instance family builders and, when the parent passes down a system id, assigns
 * that system.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;
using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Extensions;
using Eldeza.Mesh;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Import.CommandHandlers
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentIfcInstanceExporter : IConcurrentIfcInstanceExporter
	{
		/// <summary>
		/// Appended to the instance's IFC class name to form the class name of its type object.
		/// </summary>
		private const string TypeClassNameSuffix = "Type";
		private readonly IConcurrentInstanceIdIfcPropertySetter _instanceIdPropertySetter;

		public ConcurrentIfcInstanceExporter(IConcurrentInstanceIdIfcPropertySetter instanceIdPropertySetter)
		{
			Guard.ThrowIf.Argument.IsNull(instanceIdPropertySetter, nameof(instanceIdPropertySetter));

			_instanceIdPropertySetter = instanceIdPropertySetter;
		}

		public TransformationMatrix ExportAndGetCollapsedTransformation(
			IReadOnlyProductInstance productInstance,
			ISpaceGraphicModel spaceGraphicModel,
			IfcExportTraverserContext parentContext,
			IfcExportContext ifcExportContext,
			IfcInstanceBuildingContext instanceBuildingContext)
		{
			Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
			Guard.ThrowIf.Argument.IsNull(spaceGraphicModel, nameof(spaceGraphicModel));
			Guard.ThrowIf.Argument.IsNull(parentContext, nameof(parentContext));
			Guard.ThrowIf.Argument.IsNull(ifcExportContext, nameof(ifcExportContext));
			Guard.ThrowIf.Argument.IsNull(instanceBuildingContext, nameof(instanceBuildingContext));

			var instanceId = productInstance.Id.AsUntyped();
			var ifcGuid = IfcGuid.CreateFromInstanceId(productInstance.Id);

			var buildingObject = ifcExportContext.IfcProjectDtoBuilder.CreateObjectBuilder(
				instanceId,
				new StringIfcGuid(ifcGuid.ToBase64String()),
				instanceBuildingContext.IfcObjectClass);

			_instanceIdPropertySetter.SetInstanceIdProperty(productInstance.Id, buildingObject);

			// The parent's accumulated transformation is on the left, so ancestors compose
			// outward. With an identity parent, the result equals
			// spaceGraphicModel.Transformation, and this value is also what the method returns.
			var collapsedTransformation = parentContext.CollapsedTransformation * spaceGraphicModel.Transformation;
			buildingObject.Transformation = TransformationDataTransferObject.FromTransformation(collapsedTransformation);

			var familyBuilders = instanceBuildingContext.FamilyBuilders;

			var currentProduct = productInstance.GetProduct();
			// Read back from the builder just created from instanceBuildingContext.IfcObjectClass,
			// so instance and type class names stay paired.
			var currentProductIfcObjectClass = GetProductIfcObjectClass(buildingObject.IfcObjectClass);
			
			// The type build is passed as a lambda keyed by product, so instances sharing a
			// product can share one BuiltObjectType from the cache.
			buildingObject.ObjectType = ifcExportContext.BuiltTypeDtoCache.GetOrAdd(currentProduct, () =>
				BuildProductType(currentProduct, familyBuilders.Product, currentProductIfcObjectClass));

			ifcExportContext.InstanceRuleRegistry.Add(instanceBuildingContext.MatchingRules);

			var instanceFamilyBuildingContext =
				new InstanceFamilyBuildingContext(
					ifcExportContext.ReadAccess,
					productInstance, 
					buildingObject, 
					ifcExportContext.IfcProjectDtoBuilder);

			// Runs after the object type and transformation are set on buildingObject, which the
			// family building context carries.
			familyBuilders.Instance.BuildAndAddInstanceFamilies(instanceFamilyBuildingContext);

			BuildSystemWithRelationsIfNeeded(ifcExportContext, productInstance, parentContext.ParentNodeInheritedSystemId);

			return collapsedTransformation;
		}

		private static IfcObjectClass? GetProductIfcObjectClass(IfcObjectClass? instanceIfcObjectClass)
		{
			// A null class stays null. Otherwise the suffix is appended, so a class named
			// "IfcWall" becomes "IfcWallType".
			return instanceIfcObjectClass == null
				? null
				: new IfcObjectClass(instanceIfcObjectClass.Value.Name + TypeClassNameSuffix);
		}

		private static BuiltObjectType BuildProductType(
			IReadOnlyProduct product,
			IProductFamiliesBuilder productFamilyBuilder,
			IfcObjectClass? productIfcObjectClass)
		{
			// The type's GUID comes from the product id, not the instance id, keeping it apart
			// from the instance objects' GUIDs.
			var productIfcGuid = IfcGuid.CreateFromProductId(product.Id);

			var objectTypeDtoBuilder = new ObjectTypeDataTransferObjectBuilder(new StringIfcGuid(productIfcGuid.ToBase64String()))
			{
				IfcObjectClass = productIfcObjectClass
			};

			productFamilyBuilder.BuildAndAddProductFamilies(objectTypeDtoBuilder, product);

			return objectTypeDtoBuilder.Build();
		}

		private void BuildSystemWithRelationsIfNeeded(
			IfcExportContext ifcExportContext,
			IReadOnlyProductInstance productInstance,
			InstanceId? inheritedSystemId)
		{
			// No inherited system means the instance is left without a system assignment.
			if (inheritedSystemId == null)
			{
				return;
			}

			ifcExportContext.IfcProjectDtoBuilder.TryAssignSystem(
				ifcExportContext.ReadAccess, 
				productInstance.Id.AsUntyped(), 
				inheritedSystemId.Value);
		}
	}
}
