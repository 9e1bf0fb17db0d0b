/*
 * Holds a configuration object's identity, description and data type, and derives its model from
 * the identity.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Providers.Objects;

internal sealed record ConfigurationData(InstanceId Id, string Description, DataTypeId DataTypeId) : IConfigurationData, IRepositoryRootObjectData, IRepositoryObjectData
{
	public ModelId ModelId => Id.DataObjectId.ModelId;
}
