/*
 * Describes the Color value type: runtime type, localized name, constant identifier and a factory
 * for fields. Serialization goes through the generic DtoDefaultConverter, and the converter and
 * identifier are created once per instance.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions;

/// <summary>
/// Определение типа <see cref="Color"/>.
/// </summary>
[Internal]
[TypeDefinition]
internal sealed class ColorTypeDefinition : ITypeDefinition
{
	/// <inheritdoc />
	public Type ValueType => typeof(Color);

	/// <inheritdoc />
	public String LocalizedName { get; } = Strings.Color;

	/// <inheritdoc />
	public IDtoConverter DtoConverter { get; } = new DtoDefaultConverter<Color>();

	/// <inheritdoc />
	public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("E0BE0AF2-23EE-4152-A5D7-BEC7E92373B8"));

	/// <inheritdoc />
	public Boolean CanUseInCustomFamilies => true;

	/// <inheritdoc />
	public IDataField CreateField()
	{
		// New fields hold a Color built by the parameterless constructor.
		return new DataField<Color>(new Color());
	}
}
