/*
 * Defines the LuminousFlux lighting value object as a field type; its label, converter and
 * identifier are fixed per instance, and it is allowed in custom families.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.ValueObjects.Lighting;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class LuminousFluxTypeDefinition : ITypeDefinition
	{
		private static readonly Guid typeDefinitionIdGuid = new Guid("{E51F900C-4377-4557-9197-6A6B96F0111A}");

		public Type ValueType => typeof(LuminousFlux);
		public string LocalizedName { get; } = Strings.LuminousFlux;

		public IDtoConverter DtoConverter { get; } = new DtoLuminousFluxConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => true;

		/// <summary>
		/// Each call returns a new field holding LuminousFlux.Default.
		/// </summary>
		public IDataField CreateField() => new DataField<LuminousFlux>(LuminousFlux.Default);
	}
}
