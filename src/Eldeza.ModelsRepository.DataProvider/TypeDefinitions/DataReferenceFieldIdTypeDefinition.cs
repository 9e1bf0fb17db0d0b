/*
 * Describes the DataReferenceFieldId value type to consumers of ITypeDefinition, pairing it with
 * its localized name, DtoDataReferenceFieldIdConverter and a fixed type identifier, and allowing
 * it in custom families.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class DataReferenceFieldIdTypeDefinition : ITypeDefinition
	{
		private static readonly Guid typeDefinitionIdGuid = new Guid("EDAA046F-A647-4C96-8854-66DDF41F5591");

		public Type ValueType => typeof(DataReferenceFieldId);
		public string LocalizedName { get; } = Strings.DataReferenceFieldId;

		public IDtoConverter DtoConverter { get; } = new DtoDataReferenceFieldIdConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => true;

		/// <summary>
		/// Each call builds a new field whose starting value is an identifier over an empty string
		/// rather than null.
		/// </summary>
		public IDataField CreateField() => new DataField<DataReferenceFieldId>(new DataReferenceFieldId(string.Empty));
	}
}
