/*
 * Converts a ModelId to and from the same JSON array format, calling SerializeModelId on a new
 * writer and DeserializeModelId on a reader built from the string.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Extensions;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.Api.CollaborationRepository.Serialization;

[BuilderDenyList]
internal sealed class ModelIdSerializer : IModelIdSerializer
{
	public string Serialize(ModelId modelId)
	{
		var serializer = new JsonPrimitiveSerializer();
		serializer.SerializeModelId(modelId);
		return serializer.GetJson();
	}

	public ModelId Deserialize(string serializedValue)
	{
		// Empty input is refused here; the reader would otherwise throw on its first read.
		Guard.ThrowIf.Argument.IsNullOrEmpty(serializedValue);

		return new JsonPrimitiveSerializer(serializedValue).DeserializeModelId();
	}
}
