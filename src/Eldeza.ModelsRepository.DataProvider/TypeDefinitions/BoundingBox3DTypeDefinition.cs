/*
 * Describes the BoundingBox3D value type: runtime type, localized name, dedicated DTO converter,
 * constant identifier, use in custom families and a field factory. The name, converter and
 * identifier are created once per instance, while each CreateField call builds a new default box.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions;

/// <summary>
/// Определение типа <see cref="BoundingBox3D"/>.
/// </summary>
[Internal]
[TypeDefinition]
internal sealed class BoundingBox3DTypeDefinition : ITypeDefinition
{
	/// <inheritdoc />
	public Type ValueType => typeof(BoundingBox3D);

	/// <inheritdoc />
	public String LocalizedName { get; } = Strings.BoundingBox3D;

	/// <inheritdoc />
	public IDtoConverter DtoConverter { get; } = new DtoBoundingBox3DConverter();

	/// <inheritdoc />
	public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("515599B5-0CF5-4ACD-80D1-F8C227999F6E"));

	/// <inheritdoc />
	public Boolean CanUseInCustomFamilies => true;

	/// <inheritdoc />
	public IDataField CreateField()
	{
		// The default box has both corners at Position3D.Zero, so it is a single point with zero
		// size on every axis.
		return new DataField<BoundingBox3D>(new BoundingBox3D(in Position3D.Zero, in Position3D.Zero));
	}
}
