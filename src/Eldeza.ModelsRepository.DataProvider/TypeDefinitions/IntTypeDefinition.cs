/*
 * Exposes int as a field type converted by the generic DtoDefaultConverter, with a fixed
 * identifier and custom-family use allowed.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class IntTypeDefinition : ITypeDefinition
	{
		private static readonly Guid typeDefinitionIdGuid = new Guid("7B3F57BD-96D9-44BC-A3AC-B51DD9C9882F");

		public Type ValueType => typeof(int);
		public string LocalizedName { get; } = Strings.Int;

		public IDtoConverter DtoConverter { get; } = new DtoDefaultConverter<int>();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => true;

		/// <summary>
		/// New fields hold 0, so by value alone an unset integer field cannot be told apart from an
		/// explicit zero.
		/// </summary>
		public IDataField CreateField() => new DataField<int>(0);
	}
}
