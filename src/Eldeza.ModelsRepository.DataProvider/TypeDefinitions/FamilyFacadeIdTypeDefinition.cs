/*
 * Defines the field type for FamilyFacadeId values, shown under the Strings.FamilyId label and
 * converted by DtoFamilyFacadeIdConverter.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class FamilyFacadeIdTypeDefinition : ITypeDefinition
	{
		private static readonly Guid typeDefinitionIdGuid = new Guid("33037B53-E30B-452B-B00F-D548DD5F0144");

		public Type ValueType => typeof(FamilyFacadeId);
		public string LocalizedName { get; } = Strings.FamilyId;

		public IDtoConverter DtoConverter { get; } = new DtoFamilyFacadeIdConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => true;

		/// <summary>
		/// New fields start from FamilyFacadeId.Empty, and that same empty value seeds every field
		/// created here.
		/// </summary>
		public IDataField CreateField() => new DataField<FamilyFacadeId>(FamilyFacadeId.Empty);
	}
}
