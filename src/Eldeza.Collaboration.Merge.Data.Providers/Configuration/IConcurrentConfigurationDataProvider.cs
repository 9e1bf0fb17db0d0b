/*
 * Contract for building configuration data from either a repository object id or a model id, in
 * both cases through a given data provider read access.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;

namespace Eldeza.Collaboration.Merge.Data.Providers.Configuration;

public interface IConcurrentConfigurationDataProvider
{
	IConfigurationData GetData(RepositoryObjectId configurationId, IDataProviderReadAccess readAccess);

	/// <summary>
	/// The shown implementation turns the model id into its root object id and then calls the other
	/// overload.
	/// </summary>
	IConfigurationData GetData(ModelId configurationId, IDataProviderReadAccess readAccess);
}
