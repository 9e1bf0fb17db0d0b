/*
 * Describes the CustomEnumValue type through both ITypeDefinition and
 * ICustomEnumValueTypeDefinition, so callers can find it through either interface. The name,
 * converter and identifier are created once per instance, and the type is allowed in custom
 * families.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions;

/// <summary>
/// Определение типа <see cref="CustomEnumValue"/>.
/// </summary>
[Internal]
[TypeDefinition]
internal sealed class CustomEnumValueTypeDefinition : ICustomEnumValueTypeDefinition, ITypeDefinition
{
	/// <inheritdoc />
	public Type ValueType => typeof(CustomEnumValue);

	/// <inheritdoc />
	public String LocalizedName { get; } = Strings.Enum;

	/// <inheritdoc />
	public IDtoConverter DtoConverter { get; } = new DtoCustomEnumValueConverter();

	/// <inheritdoc />
	public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("E8E2A2EC-E300-4510-9E4D-FFD5FBF996A7"));

	/// <inheritdoc />
	public Boolean CanUseInCustomFamilies => true;

	/// <inheritdoc />
	public IDataField CreateField()
	{
		// The default field value is a CustomEnumValue built from String.Empty.
		return new DataField<CustomEnumValue>(new CustomEnumValue(String.Empty));
	}
}
