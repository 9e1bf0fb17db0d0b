/*
 * Describes the electrical Current value type: runtime type, localized name, dedicated DTO
 * converter, constant identifier, use in custom families and a field factory. The name, converter
 * and identifier are initialized once per instance.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions;

/// <summary>
/// Определение типа <see cref="Current"/>.
/// </summary>
[Internal]
[TypeDefinition]
internal sealed class CurrentTypeDefinition : ITypeDefinition
{
	/// <inheritdoc />
	public Type ValueType => typeof(Current);

	/// <inheritdoc />
	public String LocalizedName { get; } = Strings.Current;

	/// <inheritdoc />
	public IDtoConverter DtoConverter { get; } = new DtoCurrentConverter();

	/// <inheritdoc />
	public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{BCB3AAA5-CED3-4b28-AFA9-BBFA6329CCE1}"));

	/// <inheritdoc />
	public Boolean CanUseInCustomFamilies => true;

	/// <inheritdoc />
	public IDataField CreateField()
	{
		// Each new field starts at Current.Default.
		return new DataField<Current>(Current.Default);
	}
}
