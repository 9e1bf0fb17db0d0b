/*
 * Defines ImportedIfcProjectId as a field type converted by DtoImportedIfcProjectIdConverter,
 * identified by a fixed GUID and not usable in custom families.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.ModelsRepository.DataProvider.Fields;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class ImportedIfcProjectIdTypeDefinition : ITypeDefinition
	{
		/// <summary>
		/// This fixed identifier is wrapped into the TypeDefinitionId property when an instance is
		/// created.
		/// </summary>
		private static readonly Guid typeDefinitionIdGuid = new Guid("17DFF579-B11B-48CC-80A0-855C0C7041EC");

		public Type ValueType => typeof(ImportedIfcProjectId);

		public string LocalizedName { get; } = Strings.ImportedIfcProjectId;

		public IDtoConverter DtoConverter { get; } = new DtoImportedIfcProjectIdConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => false;

		/// <summary>
		/// Blank fields start at ImportedIfcProjectId.Empty.
		/// </summary>
		public IDataField CreateField() => new DataField<ImportedIfcProjectId>(ImportedIfcProjectId.Empty);
	}
}
