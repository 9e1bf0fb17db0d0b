/*
 * Defines InstanceId as a field type usable in custom families, whose blank value is an id built
 * from an empty model id and an empty model object id.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using System;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	sealed internal class InstanceIdTypeDefinition : ITypeDefinition
	{
		private static readonly Guid typeDefinitionIdGuid = new("{B24C1D7C-1998-47C3-B987-7F78AE0AD9DA}");
		/// <summary>
		/// Built once per type and passed to every field from CreateField, so all new fields start
		/// from the same empty-id value.
		/// </summary>
		private static readonly InstanceId EmptyId = new(new RepositoryObjectId(new ModelId(Guid.Empty), new ModelObjectId(Guid.Empty)));

		public Type ValueType => typeof(InstanceId);
		public string LocalizedName { get; } = Strings.InstanceId;

		public IDtoConverter DtoConverter { get; } = new DtoInstanceIdConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => true;

		public IDataField CreateField() => new DataField<InstanceId>(EmptyId);
	}
}
