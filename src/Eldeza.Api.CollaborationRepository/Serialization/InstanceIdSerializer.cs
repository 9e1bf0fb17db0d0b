/*
 * Converts an InstanceId to and from a JSON array string by passing it through
 * JsonPrimitiveSerializer with the SerializeInstanceId and DeserializeInstanceId calls.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Extensions;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.Api.CollaborationRepository.Serialization;

[BuilderDenyList]
internal sealed class InstanceIdSerializer : IInstanceIdSerializer
{
	public string Serialize(InstanceId instanceId)
	{
		var serializer = new JsonPrimitiveSerializer();
		serializer.SerializeInstanceId(instanceId);
		return serializer.GetJson();
	}

	public InstanceId Deserialize(string serializedValue)
	{
		// Null or empty input is rejected here, before any reader is built.
		Guard.ThrowIf.Argument.IsNullOrEmpty(serializedValue);

		return new JsonPrimitiveSerializer(serializedValue).DeserializeInstanceId();
	}
}
