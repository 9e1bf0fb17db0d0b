/*
 * Maps the Distance value object to a type definition with its own DTO converter, a fixed
 * identifier and permission for use in custom families.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class DistanceTypeDefinition : ITypeDefinition
	{
		private static readonly Guid typeDefinitionIdGuid = new Guid("899227D4-F06F-404A-9683-6AA5974D2BDB");

		public Type ValueType => typeof(Distance);
		public string LocalizedName { get; } = Strings.Distance;

		public IDtoConverter DtoConverter { get; } = new DtoDistanceConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => true;

		/// <summary>
		/// Blank fields take Distance.Default as their first value, and each call gets its own
		/// field.
		/// </summary>
		public IDataField CreateField() => new DataField<Distance>(Distance.Default);
	}
}
