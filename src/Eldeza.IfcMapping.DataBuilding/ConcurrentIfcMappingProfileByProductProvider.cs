/*
 * Builds the IFC mapping data for a profile product. It gathers each kind of predefined mapping
 * facade the product carries and passes them, together with the type definition schema, to a new
 * IfcMappingDataBuilder. The provider holds only that schema. Each call creates its own builder,
 * so separate calls share no builder state. The product's id and name are passed to Build to
 * identify the result.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.IfcMapping;
using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;
using Prisarix.Common.Guard;

namespace Eldeza.IfcMapping.DataBuilding
{
    /// <summary>
    /// One instance lives per lifetime scope tagged with IProjectLifetimeTag, so every resolution
    /// within a project receives the same schema reference.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentIfcMappingProfileByProductProvider : IConcurrentIfcMappingProfileByProductProvider
    {
        private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;

        public ConcurrentIfcMappingProfileByProductProvider(IConcurrentTypeDefinitionSchema typeDefinitionSchema)
        {
            Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));

            _typeDefinitionSchema = typeDefinitionSchema;
        }

        public IfcMappingData GetIfcMappingData(IReadOnlyProduct profileProduct)
        {
            Guard.ThrowIf.Argument.IsNull(profileProduct, nameof(profileProduct));

            // Each With call hands over one facade kind from the product, and Build closes the
            // chain once all of them are set.
            return new IfcMappingDataBuilder(_typeDefinitionSchema)
                .WithSchemaVersionProfiles(profileProduct.GetPredefinedFacades<IIfcMappingSchemaVersionProfileFacade>())
                .WithClassTranslationRules(profileProduct.GetPredefinedFacades<IIfcMappingClassTranslationRuleFacade>())
                .WithInstanceTranslationRules(profileProduct.GetPredefinedFacades<IIfcMappingInstanceTranslationRuleFacade>())
                .WithPropertyImportTranslationRules(profileProduct.GetPredefinedFacades<IIfcMappingPropertyImportTranslationRuleFacade>())
                .WithPropertyExportTranslationRules(profileProduct.GetPredefinedFacades<IIfcMappingPropertyExportTranslationRuleFacade>())
                .WithInstanceFilters(profileProduct.GetPredefinedFacades<IIfcMappingInstanceFilterFacade>())
                .WithFamilyFilters(profileProduct.GetPredefinedFacades < IIfcMappingFamilyFilterFacade>())
                .WithPropertyFilters(profileProduct.GetPredefinedFacades<IIfcMappingPropertyFilterFacade>())
                .WithFiltersByReferencedObject(profileProduct.GetPredefinedFacades<IIfcMappingFilterByReferencedObject>())
                .Build(profileProduct.Id, profileProduct.GetPredefinedFacadeOrThrow<IProductName>().Name!);
        }
    }
}
