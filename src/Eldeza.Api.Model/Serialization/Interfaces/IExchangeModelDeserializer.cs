namespace Eldeza.Api.Model.Serialization.Interfaces;

/// <summary>
/// Reads an exchange model from a file or stream.
/// </summary>
public interface IExchangeModelDeserializer
{
    /// <summary>
    /// Reads the model from a file.
    /// </summary>
    IReadOnlyExchangeModel Deserialize(string fileFullPath);

    /// <summary>
    /// Reads the model from a stream.
    /// </summary>
    IReadOnlyExchangeModel Deserialize(Stream stream);
}
