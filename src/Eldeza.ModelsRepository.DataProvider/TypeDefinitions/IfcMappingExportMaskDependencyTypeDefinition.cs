/*
 * Defines the IfcMappingExportMaskDependency field type, which is not allowed in custom families;
 * its blank value combines two other identifier types, so creating a field depends on the Empty
 * values of both.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.ModelsRepository.DataProvider.Fields;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class IfcMappingExportMaskDependencyTypeDefinition : ITypeDefinition
	{
		/// <summary>
		/// The Guid constructor accepts the braces in this string, and they do not change the
		/// parsed value.
		/// </summary>
		private static readonly Guid typeDefinitionIdGuid = new Guid("{421FA92B-F844-4724-AA3F-4C8F3AE057E3}");

		public Type ValueType => typeof(IfcMappingExportMaskDependency);

		public string LocalizedName { get; } = Strings.IfcMappingExportMaskDependency;

		public IDtoConverter DtoConverter { get; } = new DtoIfcMappingExportMaskDependencyConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => false;

		public IDataField CreateField() => new DataField<IfcMappingExportMaskDependency>(new IfcMappingExportMaskDependency(FamilyFacadeId.Empty, DataValueFieldId.Empty));
	}
}
