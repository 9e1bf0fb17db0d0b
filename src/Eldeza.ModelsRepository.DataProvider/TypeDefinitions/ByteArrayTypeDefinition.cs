/*
 * Describes the byte array value type: runtime type, localized name, generic default DTO
 * converter, constant identifier and a field factory. The converter and identifier are created
 * once per instance, and the type is allowed in custom families.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.CodeConventions.Attributes;
using static Eldeza.ModelsRepository.DataProvider.Resources.Strings;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions;

/// <summary>
/// Определение типа <see cref="byte"/>[].
/// </summary>
[Internal]
[TypeDefinition]
internal sealed class ByteArrayTypeDefinition : ITypeDefinition
{
	/// <inheritdoc />
	public Type ValueType => typeof(byte[]);

	/// <inheritdoc />
	public String LocalizedName { get; } = ByteArray;

	/// <inheritdoc />
	public IDtoConverter DtoConverter { get; } = new DtoDefaultConverter<byte[]>();

	/// <inheritdoc />
	public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{5A7F8E69-E362-43F2-8819-717AE33A7D03}"));

	/// <inheritdoc />
	public Boolean CanUseInCustomFamilies => true;

	/// <inheritdoc />
	public IDataField CreateField()
	{
		// The initial value is an empty array rather than null, so readers of a new field get a
		// zero-length array.
		return new DataField<byte[]>(Array.Empty<byte>());
	}
}
