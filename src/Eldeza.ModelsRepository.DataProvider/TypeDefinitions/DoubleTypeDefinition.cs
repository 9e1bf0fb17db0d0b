/*
 * Exposes double as a field type, using the generic DtoDefaultConverter for DTO conversion and a
 * fixed GUID as its type identifier.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class DoubleTypeDefinition : ITypeDefinition
	{
		private static readonly Guid typeDefinitionIdGuid = new Guid("D184B93A-7C4F-4AAE-922F-73211ABD3622");

		public Type ValueType => typeof(double);
		public string LocalizedName { get; } = Strings.Double;

		public IDtoConverter DtoConverter { get; } = new DtoDefaultConverter<double>();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => true;

		/// <summary>
		/// New fields hold 0.0, the same value as default(double).
		/// </summary>
		public IDataField CreateField() => new DataField<double>(0.0d);
	}
}
