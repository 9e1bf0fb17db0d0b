/*
 * Defines Kilogram from the SI units namespace as a field type with DtoKilogramConverter, a fixed
 * identifier and custom-family use allowed.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class KilogramTypeDefinition : ITypeDefinition
	{
		private static readonly Guid typeDefinitionIdGuid = new Guid("{16DAE15C-5D22-4FD7-9971-CC9605637AFF}");

		public Type ValueType => typeof(Kilogram);
		public string LocalizedName { get; } = Strings.Kilogram;

		public IDtoConverter DtoConverter { get; } = new DtoKilogramConverter();

		/// <summary>
		/// Target-typed new builds the same TypeDefinitionId as the explicit constructor call in
		/// the other definitions.
		/// </summary>
		public TypeDefinitionId TypeDefinitionId { get; } = new(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => true;

		/// <summary>
		/// New fields start at Kilogram.Zero.
		/// </summary>
		public IDataField CreateField() => new DataField<Kilogram>(Kilogram.Zero);
	}
}
