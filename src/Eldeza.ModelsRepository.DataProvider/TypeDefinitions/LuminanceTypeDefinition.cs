/*
 * Defines the Luminance lighting value object as a field type with DtoLuminanceConverter, a fixed
 * identifier and custom-family use allowed.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.ValueObjects.Lighting;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class LuminanceTypeDefinition : ITypeDefinition
	{
		/// <summary>
		/// Guid parsing accepts both the braces and the lowercase hex in this string.
		/// </summary>
		private static readonly Guid typeDefinitionIdGuid = new Guid("{11E3FA0F-EDB1-4cea-B44A-8D46B16415AA}");

		public Type ValueType => typeof(Luminance);
		public string LocalizedName { get; } = Strings.Luminance;

		public IDtoConverter DtoConverter { get; } = new DtoLuminanceConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => true;

		/// <summary>
		/// New fields start at Luminance.Default.
		/// </summary>
		public IDataField CreateField() => new DataField<Luminance>(Luminance.Default);
	}
}
