using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Extensions;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.Api.CollaborationRepository.Serialization;

/// <summary>
/// Преобразует идентификатор экземпляра в строку и обратно.
/// </summary>
internal interface IInstanceIdSerializer
{
    /// <summary>
    /// Writes the identifier through the extension into a fresh buffer and returns it as one JSON
    /// array.
    /// </summary>
    string Serialize(InstanceId instanceId);

    InstanceId Deserialize(string serializedValue);
}
