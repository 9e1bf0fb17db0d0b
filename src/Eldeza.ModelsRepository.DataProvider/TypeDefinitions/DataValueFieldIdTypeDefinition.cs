/*
 * Registers the DataValueFieldId value type as a type definition: the localized label and
 * converter are created once per instance, while the type identifier comes from a fixed GUID.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class DataValueFieldIdTypeDefinition : ITypeDefinition
	{
		private static readonly Guid typeDefinitionIdGuid = new Guid("2251ABE5-5EBD-4C76-8F8A-37D6A52FF795");

		public Type ValueType => typeof(DataValueFieldId);
		public string LocalizedName { get; } = Strings.DataValueFieldId;

		public IDtoConverter DtoConverter { get; } = new DtoDataValueFieldIdConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => true;

		/// <summary>
		/// Fields start from an identifier made from an empty string, and each call creates a
		/// separate field.
		/// </summary>
		public IDataField CreateField() => new DataField<DataValueFieldId>(new DataValueFieldId(string.Empty));
	}
}
