namespace Eldeza.Api.Model.Serialization.Interfaces;

/// <summary>
/// Writes an exchange model to a file or stream.
/// </summary>
public interface IExchangeModelSerializer
{
    /// <summary>
    /// Writes the model to a file, replacing it.
    /// </summary>
    void Serialize(IReadOnlyExchangeModel model, string fileFullPath);

    /// <summary>
    /// Writes the model to a stream.
    /// </summary>
    void Serialize(IReadOnlyExchangeModel model, Stream stream);
}
