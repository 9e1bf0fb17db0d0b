/*
 * Declares a product description that combines a Presence-wrapped IFC mapping profile facade, a
 * product name, and read-only lists of schema-version profile facades and class translation rule
 * facades.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.IfcMapping;
using System.Collections.Generic;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IProductWithIfcMappingProfileDescription : IProductDescription
{
    Presence<IIfcMappingProfileFacade> IfcMappingProfilePresence { get; }

    IProductName ProductName { get; }

    IReadOnlyList<IIfcMappingSchemaVersionProfileFacade> SchemaVersionProfiles { get; }

    IReadOnlyList<IIfcMappingClassTranslationRuleFacade> ClassTranslationRules { get; }
}
