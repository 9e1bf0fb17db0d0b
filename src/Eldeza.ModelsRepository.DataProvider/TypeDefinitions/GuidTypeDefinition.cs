/*
 * Exposes System.Guid as a field type handled by the generic DtoDefaultConverter and identified by
 * its own fixed GUID.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class GuidTypeDefinition : ITypeDefinition
	{
		/// <summary>
		/// This GUID identifies the type definition itself, not any field value.
		/// </summary>
		private static readonly Guid typeDefinitionIdGuid = new Guid("2232288F-3456-4ECA-9536-6DEA6173D82F");

		public Type ValueType => typeof(Guid);
		public string LocalizedName { get; } = Strings.Guid;

		public IDtoConverter DtoConverter { get; } = new DtoDefaultConverter<Guid>();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => true;

		/// <summary>
		/// New fields hold Guid.Empty.
		/// </summary>
		public IDataField CreateField() => new DataField<Guid>(Guid.Empty);
	}
}
