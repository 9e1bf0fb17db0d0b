using System.IO;

namespace Eldeza.Infrastructure.Model.Json;

/// <summary>
/// Writes objects as JSON and reads them back; failures are reported as JsonException.
/// </summary>
public interface IJsonSerializer
{
    void Serialize(TextWriter textWriter, object value);

    T Deserialize<T>(TextReader reader);

    T Deserialize<T>(string body);
}
