/*
 * Defines IncutPoint from the common value objects as a field type with DtoIncutPointConverter and
 * a fixed identifier, excluded from custom families.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	/// <summary>
	/// Содержит метод для перевода врезки в объект класса <see cref="DataField{T}"/>.
	/// </summary>
	[TypeDefinition]
	internal sealed class IncutPointTypeDefinition : ITypeDefinition
	{
		private static readonly Guid typeDefinitionIdGuid = new Guid("82705602-BD9A-453B-BDCD-810E5A4362F0");

		public Type ValueType => typeof(IncutPoint);
		public string LocalizedName { get; } = Strings.IncutPoint;

		public IDtoConverter DtoConverter { get; } = new DtoIncutPointConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => false;

		/// <summary>
		/// The blank incut pairs an empty product instance id with the zero position, and a new
		/// IncutPoint is built on each call.
		/// </summary>
		public IDataField CreateField() => new DataField<IncutPoint>(new IncutPoint(ProductInstanceId.Empty, Position3D.Zero));
	}
}
