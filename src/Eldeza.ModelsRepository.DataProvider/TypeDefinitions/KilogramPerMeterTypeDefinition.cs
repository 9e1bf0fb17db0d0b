/*
 * Defines KilogramPerMeter from Prisarix.Common.InternationalSystemOfUnits as a field type, with
 * DtoKilogramPerMeterConverter, a fixed identifier and custom-family use allowed.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class KilogramPerMeterTypeDefinition : ITypeDefinition
	{
		private static readonly Guid typeDefinitionIdGuid = new Guid("7C302ABE-6FD8-4700-8364-0941D508C2DA");

		public Type ValueType => typeof(KilogramPerMeter);
		public string LocalizedName { get; } = Strings.KilogramPerMeter;

		public IDtoConverter DtoConverter { get; } = new DtoKilogramPerMeterConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => true;

		/// <summary>
		/// New fields start at KilogramPerMeter.Zero; the separate LinearWeight definition
		/// describes a different value type with its own identifier.
		/// </summary>
		public IDataField CreateField() => new DataField<KilogramPerMeter>(KilogramPerMeter.Zero);
	}
}
