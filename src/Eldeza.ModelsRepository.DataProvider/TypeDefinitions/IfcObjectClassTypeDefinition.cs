/*
 * Describes the IfcObjectClass field type: its localized label, DtoIfcObjectClassConverter, a
 * fixed identifier and a flag that keeps it out of custom families.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.ModelsRepository.DataProvider.Fields;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class IfcObjectClassTypeDefinition : ITypeDefinition
	{
		private static readonly Guid typeDefinitionIdGuid = new Guid("{2E60FAB3-90F0-4684-8140-2F66AD8D1D6F}");

		public Type ValueType => typeof(IfcObjectClass);

		public string LocalizedName { get; } = Strings.IfcObjectClass;

		public IDtoConverter DtoConverter { get; } = new DtoIfcObjectClassConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => false;

		/// <summary>
		/// Every call builds a new IfcObjectClass from an empty string as the starting value of the
		/// field.
		/// </summary>
		public IDataField CreateField() => new DataField<IfcObjectClass>(new IfcObjectClass(string.Empty));
	}
}
