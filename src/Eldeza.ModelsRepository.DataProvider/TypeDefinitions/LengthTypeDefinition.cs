/*
 * Defines the Length value object as a field type with DtoLengthConverter and a fixed identifier,
 * usable in custom families.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class LengthTypeDefinition : ITypeDefinition
	{
		/// <summary>
		/// The lowercase letters in this string do not matter, because Guid parsing ignores hex
		/// case.
		/// </summary>
		private static readonly Guid typeDefinitionIdGuid = new Guid("92258B7A-97FA-443c-BFFD-2D2F825655E2");

		public Type ValueType => typeof(Length);
		public string LocalizedName { get; } = Strings.Length;

		public IDtoConverter DtoConverter { get; } = new DtoLengthConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => true;

		/// <summary>
		/// New fields start at Length.Default, while the separate Meter definition starts at
		/// Meter.Zero.
		/// </summary>
		public IDataField CreateField() => new DataField<Length>(Length.Default);
	}
}
