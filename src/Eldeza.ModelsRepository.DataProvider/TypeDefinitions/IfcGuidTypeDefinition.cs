/*
 * Defines the IfcGuid field type with DtoIfcGuidConverter and a fixed identifier, and marks it as
 * unusable in custom families.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using System;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class IfcGuidTypeDefinition : ITypeDefinition
	{
		private static readonly Guid typeDefinitionIdGuid = new Guid("4D9C0A1C-F7D2-413B-85B3-4A095F32218D");

		public Type ValueType => typeof(IfcGuid);
		public string LocalizedName { get; } = Strings.IfcGuid;

		public IDtoConverter DtoConverter { get; } = new DtoIfcGuidConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		/// <summary>
		/// This is false here, unlike the plain Guid definition, which returns true.
		/// </summary>
		public bool CanUseInCustomFamilies => false;

		/// <summary>
		/// New fields start at IfcGuid.Empty.
		/// </summary>
		public IDataField CreateField() => new DataField<IfcGuid>(IfcGuid.Empty);
	}
}
