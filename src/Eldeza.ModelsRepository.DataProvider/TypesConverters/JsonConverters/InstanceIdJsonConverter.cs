/*
 * A Newtonsoft.Json converter for InstanceId. When writing, it serializes the id through its
 * DtoInstanceId form, and when reading, it deserializes that DTO and converts it back. JSON null
 * maps to a null result in both directions.
 */
using Eldeza.Infrastructure.Model.Json;
using Newtonsoft.Json;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters.JsonConverters;

/// <summary>
/// Преобразователь типа <see cref="InstanceId"/> для JSON-сериализации.
/// </summary>
[Internal]
[TypeJsonConverter]
internal sealed class InstanceIdJsonConverter : JsonConverter
{
	/// <inheritdoc />
	public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
	{
		ThrowIf.Argument.IsNull(serializer, nameof(serializer));
		ThrowIf.Argument.IsNull(writer, nameof(writer));
		// Any value that is not an InstanceId, null included, is written as JSON null.
		if (value is InstanceId objInstanceId)
		{
			DtoInstanceId dto = objInstanceId.ToDto();
			serializer.Serialize(writer, dto);
		}
		else
		{
			serializer.Serialize(writer, null);
		}
	}

	/// <inheritdoc />
	public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
	{
		ThrowIf.Argument.IsNull(serializer, nameof(serializer));
		ThrowIf.Argument.IsNull(reader, nameof(reader));
		// A null token is handled here without calling the serializer, so a null field comes back
		// as null instead of an empty DTO.
		DtoInstanceId? dto = reader.TokenType switch
		{
			JsonToken.Null => null,
			_ => serializer.Deserialize<DtoInstanceId>(reader)
		};
		// This also covers the deserializer returning null for a non-null token.
		if (dto == null)
			return null;
		return dto.FromDto();
	}

	/// <inheritdoc />
	public override bool CanConvert(Type objectType)
	{
		ThrowIf.Argument.IsNull(objectType, nameof(objectType));
		// Both the plain and nullable forms are accepted, which means a nullable InstanceId
		// property is handled by this converter too.
		return objectType == typeof(InstanceId) || objectType == typeof(InstanceId?);
	}
}
