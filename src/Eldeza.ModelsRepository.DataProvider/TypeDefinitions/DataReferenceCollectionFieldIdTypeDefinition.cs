/*
 * Describes the DataReferenceCollectionFieldId value type through ITypeDefinition: its runtime
 * type, localized name, DTO converter, fixed identifier, custom-family flag and a factory for
 * blank fields.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class DataReferenceCollectionFieldIdTypeDefinition : ITypeDefinition
	{
		/// <summary>
		/// Fixed identifier, wrapped into the TypeDefinitionId property when an instance is
		/// created; a different value gives a different TypeDefinitionId.
		/// </summary>
		private static readonly Guid typeDefinitionIdGuid = new Guid("B4297572-8DFC-4D38-A087-1E30D8E8AE36");

		public Type ValueType => typeof(DataReferenceCollectionFieldId);
		public string LocalizedName { get; } = Strings.DataReferenceCollectionFieldId;

		public IDtoConverter DtoConverter { get; } = new DtoDataReferenceCollectionFieldIdConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => true;

		/// <summary>
		/// Each call returns a new field whose starting value is an identifier built from an empty
		/// string.
		/// </summary>
		public IDataField CreateField() => new DataField<DataReferenceCollectionFieldId>(new DataReferenceCollectionFieldId(string.Empty));
	}
}
