/*
 * Defines the IfcMappingImportMaskDependency field type, which is excluded from custom families
 * and whose blank value is made of two empty strings and an empty TypeDefinitionId.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.ModelsRepository.DataProvider.Fields;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class IfcMappingImportMaskDependencyTypeDefinition : ITypeDefinition
	{
		private static readonly Guid typeDefinitionIdGuid = new Guid("{B7E3A14C-9D52-4F8A-BC61-2E5D7F031A48}");

		public Type ValueType => typeof(IfcMappingImportMaskDependency);

		public string LocalizedName { get; } = Strings.IfcMappingImportMaskDependency;

		public IDtoConverter DtoConverter { get; } = new DtoIfcMappingImportMaskDependencyConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => false;

		/// <summary>
		/// TypeDefinitionId.Empty binds to the static member of the TypeDefinitionId type, not to
		/// this class's TypeDefinitionId property, so the nested value does not reuse this
		/// definition's own identifier.
		/// </summary>
		public IDataField CreateField() => new DataField<IfcMappingImportMaskDependency>(new IfcMappingImportMaskDependency(string.Empty, string.Empty, TypeDefinitionId.Empty));
	}
}
