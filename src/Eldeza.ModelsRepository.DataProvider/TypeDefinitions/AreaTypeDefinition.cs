/*
 * Describes the Area value type: its runtime type, localized name, dedicated DTO converter,
 * constant GUID identifier, permission for custom families and a factory for fields. Auto-property
 * initializers build the name, converter and identifier once per instance.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions;

/// <summary>
/// Определение типа <see cref="Area"/>.
/// </summary>
[Internal]
[TypeDefinition]
internal sealed class AreaTypeDefinition : ITypeDefinition
{
	/// <inheritdoc />
	public Type ValueType => typeof(Area);

	/// <inheritdoc />
	public String LocalizedName { get; } = Strings.Area;

	/// <inheritdoc />
	public IDtoConverter DtoConverter { get; } = new DtoAreaConverter();

	/// <inheritdoc />
	public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{ECCA809D-CB8B-4128-980F-B1454EC46E4A}"));

	/// <inheritdoc />
	public Boolean CanUseInCustomFamilies => true;

	/// <inheritdoc />
	public IDataField CreateField()
	{
		// New fields start from Area.Default, and every call allocates a separate field.
		return new DataField<Area>(Area.Default);
	}
}
