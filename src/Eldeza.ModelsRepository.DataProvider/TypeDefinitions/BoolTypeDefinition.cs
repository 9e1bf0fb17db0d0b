/*
 * Describes the bool value type: runtime type, localized name, identifier and a factory for
 * fields. It reuses the generic DtoDefaultConverter instead of a dedicated one, and the converter
 * and identifier objects are created once per instance.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.CodeConventions.Attributes;
using static Eldeza.ModelsRepository.DataProvider.Resources.Strings;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions;

/// <summary>
/// Определение типа <see cref="bool"/>.
/// </summary>
[Internal]
[TypeDefinition]
internal sealed class BoolTypeDefinition : ITypeDefinition
{
	/// <inheritdoc />
	public Type ValueType => typeof(bool);

	/// <inheritdoc />
	public String LocalizedName { get; } = Bool;

	/// <inheritdoc />
	public IDtoConverter DtoConverter { get; } = new DtoDefaultConverter<bool>();

	/// <inheritdoc />
	public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("BDD45863-4212-4F1E-B254-83652B03ED25"));

	/// <inheritdoc />
	public Boolean CanUseInCustomFamilies => true;

	/// <inheritdoc />
	public IDataField CreateField()
	{
		// Each new field starts as false.
		return new DataField<bool>(false);
	}
}
