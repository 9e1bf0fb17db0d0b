/*
 * Defines the LinearWeight value object as a field type with DtoLinearWeightConverter, a fixed
 * identifier and custom-family use allowed.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class LinearWeightTypeDefinition : ITypeDefinition
	{
		private static readonly Guid typeDefinitionIdGuid = new Guid("{C67F53C3-6D6A-4902-9145-AE0FDF9D4078}");

		public Type ValueType => typeof(LinearWeight);
		public string LocalizedName { get; } = Strings.LinearWeight;

		public IDtoConverter DtoConverter { get; } = new DtoLinearWeightConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => true;

		/// <summary>
		/// New fields start at LinearWeight.Default; KilogramPerMeter has its own definition and
		/// identifier, so the two are distinct field types.
		/// </summary>
		public IDataField CreateField() => new DataField<LinearWeight>(LinearWeight.Default);
	}
}
