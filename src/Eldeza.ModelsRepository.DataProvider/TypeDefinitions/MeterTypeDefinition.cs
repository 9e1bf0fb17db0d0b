/*
 * Ties the Meter unit from Prisarix.Common.InternationalSystemOfUnits to its localized name,
 * DtoMeterConverter and a fixed identifier, and allows it in custom families.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	/// <summary>
	/// Содержит метод для перевода метра в объект класса <see cref="DataField{T}"/>.
	/// </summary>
	[TypeDefinition]
	internal sealed class MeterTypeDefinition : ITypeDefinition
	{
		private static readonly Guid typeDefinitionIdGuid = new Guid("486F1671-E570-4345-A00C-9939F449DDE5");

		public Type ValueType => typeof(Meter);
		public string LocalizedName { get; } = Strings.Meter;

		public IDtoConverter DtoConverter { get; } = new DtoMeterConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => true;

		/// <summary>
		/// New fields start at Meter.Zero, whereas the separate Length definition starts at
		/// Length.Default, so the two are not interchangeable field types.
		/// </summary>
		public IDataField CreateField() => new DataField<Meter>(Meter.Zero);
	}
}
