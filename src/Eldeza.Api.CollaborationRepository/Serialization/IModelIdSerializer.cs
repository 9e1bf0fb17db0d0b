using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Extensions;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.Api.CollaborationRepository.Serialization;

/// <summary>
/// Преобразует идентификатор изделия в строку и обратно.
/// </summary>
internal interface IModelIdSerializer
{
    string Serialize(ModelId modelId);

    ModelId Deserialize(string serializedValue);
}
