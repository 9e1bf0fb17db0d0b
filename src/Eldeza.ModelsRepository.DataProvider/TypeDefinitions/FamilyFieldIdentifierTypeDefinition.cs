/*
 * Defines the field type whose values are FamilyFieldIdInHierarchy, listed under the
 * FamilyFieldIdentifier label and converted by DtoFamilyFieldIdentifierConverter; it is allowed in
 * custom families.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class FamilyFieldIdentifierTypeDefinition : ITypeDefinition
	{
		private static readonly Guid typeDefinitionIdGuid = new Guid("A91BE1A9-C36C-4BA8-9893-9138DE3B208F");

		/// <summary>
		/// The exposed runtime type is FamilyFieldIdInHierarchy, which matches the DataField
		/// created below.
		/// </summary>
		public Type ValueType => typeof(FamilyFieldIdInHierarchy);
		public string LocalizedName { get; } = Strings.FamilyFieldIdentifier;

		public IDtoConverter DtoConverter { get; } = new DtoFamilyFieldIdentifierConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => true;

		public IDataField CreateField() => new DataField<FamilyFieldIdInHierarchy>(FamilyFieldIdInHierarchy.Empty);
	}
}
