/*
 * A Newtonsoft.Json converter for ProductId that wraps InstanceIdJsonConverter. A ProductId is
 * written as its untyped InstanceId and read by wrapping the InstanceId that comes back. Because
 * of this, the JSON shape of both ids is the same.
 */
using Eldeza.Infrastructure.Model.Json;
using Newtonsoft.Json;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters.JsonConverters;

/// <summary>
/// Преобразователь типа <see cref="ProductId"/> для JSON-сериализации.
/// </summary>
[Internal]
[TypeJsonConverter]
internal sealed class ProductIdJsonConverter : JsonConverter
{
	/// <summary>
	/// A single shared instance is enough because the inner converter keeps no state between calls.
	/// </summary>
	private static readonly InstanceIdJsonConverter Converter = new InstanceIdJsonConverter();

	/// <inheritdoc />
	public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
	{
		ThrowIf.Argument.IsNull(writer, nameof(writer));
		ThrowIf.Argument.IsNull(serializer, nameof(serializer));
		if (value is ProductId objProductId)
		{
			// AsUntyped passes the InstanceId to the inner converter, which writes the same DTO an
			// InstanceId would produce.
			Converter.WriteJson(writer, objProductId.AsUntyped(), serializer);
		}
		else
		{
			// Non-ProductId values, null included, are written as JSON null, as the inner
			// converter does.
			serializer.Serialize(writer, null);
		}
	}

	/// <inheritdoc />
	public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
	{
		ThrowIf.Argument.IsNull(objectType, nameof(objectType));
		ThrowIf.Argument.IsNull(serializer, nameof(serializer));
		ThrowIf.Argument.IsNull(reader, nameof(reader));
		// The inner converter ignores objectType and returns either null or a boxed InstanceId.
		object? instanceId = Converter.ReadJson(reader, objectType, existingValue, serializer);
		if (instanceId != null)
		{
			// The unboxing cast relies on the inner converter returning only InstanceId or null.
			var objInstanceId = (InstanceId)instanceId;
			return new ProductId(in objInstanceId);
		}
		return null;
	}

	/// <inheritdoc />
	public override bool CanConvert(Type objectType)
	{
		ThrowIf.Argument.IsNull(objectType, nameof(objectType));
		// Nullable ProductId is accepted as well, so nullable properties use this converter.
		return objectType == typeof(ProductId) || objectType == typeof(ProductId?);
	}
}
