/*
 * Describes IfcPropertyName as a field type with its own DTO converter and fixed identifier; like
 * the other IFC definitions here, it cannot be used in custom families.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.ModelsRepository.DataProvider.Fields;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class IfcPropertyNameTypeDefinition : ITypeDefinition
	{
		private static readonly Guid typeDefinitionIdGuid = new Guid("{37244C64-7CED-4C14-BA4B-3C007ABAD224}");

		public Type ValueType => typeof(IfcPropertyName);

		public string LocalizedName { get; } = Strings.IfcPropertyName;

		public IDtoConverter DtoConverter { get; } = new DtoIfcPropertyNameConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => false;

		/// <summary>
		/// New fields start from an IfcPropertyName wrapping an empty string, built fresh on each
		/// call.
		/// </summary>
		public IDataField CreateField() => new DataField<IfcPropertyName>(new IfcPropertyName(string.Empty));
	}
}
