/*
 * Describes the Angle value type to the repository: its runtime type, localized name, DTO
 * converter, fixed identifier, use in custom families and a factory for new fields. The name,
 * converter and identifier are built once per instance, so repeated reads return the same objects.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions;

/// <summary>
/// Определение типа <see cref="Angle"/>.
/// </summary>
[Internal]
[TypeDefinition]
internal sealed class AngleTypeDefinition : ITypeDefinition
{
	/// <inheritdoc />
	public Type ValueType => typeof(Angle);

	/// <inheritdoc />
	public String LocalizedName { get; } = Strings.Angle;

	/// <inheritdoc />
	public IDtoConverter DtoConverter { get; } = new DtoAngleConverter();

	/// <inheritdoc />
	public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("5CD12307-E10B-4f2b-B6D8-4D63CDD3CFD0"));

	/// <inheritdoc />
	public Boolean CanUseInCustomFamilies => true;

	/// <inheritdoc />
	public IDataField CreateField()
	{
		// Each call returns a new field whose initial value is Angle.Zero.
		return new DataField<Angle>(Angle.Zero);
	}
}
