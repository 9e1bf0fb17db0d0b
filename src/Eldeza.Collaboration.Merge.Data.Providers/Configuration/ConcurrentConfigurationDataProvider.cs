/*
 * Builds configuration data for a configuration root object whose id is one of a fixed set of
 * predefined ids. The data pairs that id with a description from the resources and with the data
 * type the read access reports. The ModelId overload first resolves the model to its root object
 * id and then goes through the same lookup.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Providers.Objects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Implementation.FamilyFacades;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Collaboration.Merge.Data.Providers.Configuration;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed partial class ConcurrentConfigurationDataProvider : IConcurrentConfigurationDataProvider
{
	/// <summary>
	/// This table holds four ids, so only configurations with one of these ids have a description
	/// here.
	/// </summary>
	private static readonly ConstantDictionary<RepositoryObjectId, string> PredefinedDescriptions =
		ConstantDictionary.Create(
			(TransientFamiliesConfigurationIdProvider.Id, Resources.Strings.TransientFamiliesConfigurationDescription),
			(FamiliesByTemplateIdsProvider.FamilyByLeaderTemplateId,
				Resources.Strings.LeaderTemplateConfigurationDescription),
			(FamiliesByTemplateIdsProvider.FamilyByViewTemplateId,
				Resources.Strings.ViewTemplateConfigurationDescription),
			(FamiliesByTemplateIdsProvider.FamilyByTableStampPartId,
				Resources.Strings.TableStampPartConfigurationDescription));

	/// <summary>
	/// Describes a configuration, a root object of one of the predefined ids above, by its id, its
	/// predefined description and its data type.
	/// </summary>
	public IConfigurationData GetData(RepositoryObjectId configurationId, IDataProviderReadAccess readAccess)
	{
		Guard.ThrowIf.Argument.IsNull(readAccess);

		// The id is wrapped as an InstanceId because the data type is read from the read access by
		// that form.
		var id = new InstanceId(configurationId);

		// The description is looked up by the raw configurationId, while the data type is looked
		// up by its InstanceId form.
		return new ConfigurationData(id, PredefinedDescriptions[configurationId], readAccess.GetDataTypeId(id));
	}

	public IConfigurationData GetData(ModelId configurationId, IDataProviderReadAccess readAccess)
	{
		// The read access is checked before GetRootModelId is called on it.
		Guard.ThrowIf.Argument.IsNull(readAccess);

		var modelId = readAccess.GetRootModelId(configurationId);

		// Delegating keeps the description and data type lookups in one place for both overloads.
		return GetData(modelId, readAccess);
	}
}
