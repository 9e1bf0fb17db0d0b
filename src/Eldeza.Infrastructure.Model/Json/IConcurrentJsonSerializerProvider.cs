namespace Eldeza.Infrastructure.Model.Json;

/// <summary>
/// Creates JSON serializers that know the product's own JSON converters.
/// </summary>
public interface IConcurrentJsonSerializerProvider
{
    IJsonSerializer CreateJsonSerializer();
}
