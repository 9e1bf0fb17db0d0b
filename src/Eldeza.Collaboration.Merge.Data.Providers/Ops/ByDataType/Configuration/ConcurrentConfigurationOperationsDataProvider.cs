/*
 * Supplies the merge with the configuration data behind three kinds of operations on the
 * configuration data type: new model, set root object in model, and new instance. The constructor
 * looks up that data type's id in the repository data schema once and exposes it as the only entry
 * of HandledDataTypes. Each GetData overload checks its arguments and asks the shared
 * configuration provider for the configuration keyed by an id taken from the operation. It then
 * wraps the operation and that configuration in the matching data object.
 */
using System.Collections.Generic;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Configuration;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Configuration
{
    /// <summary>
    /// One instance is shared within each matching merge-session lifetime scope, so the data type
    /// id resolved in the constructor stays fixed for that session.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
    internal sealed class ConcurrentConfigurationOperationsDataProvider :
        IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewModelOperation,NewModelOperationData >,
        IConcurrentDataProviderForOperationsOnSpecificDataType,
        IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetRootObjectInModelOperation, SetRootObjectInModelOperationData>,
        IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData >
    {
        private readonly IConcurrentConfigurationDataProvider _configurationDataProvider;

        public ConcurrentConfigurationOperationsDataProvider(IConcurrentConfigurationDataProvider configurationDataProvider, IConcurrentRepositoryDataSchema dataSchema)
        {
            Guard.ThrowIf.Argument.IsNull(dataSchema, nameof(dataSchema));
            Guard.ThrowIf.Argument.IsNull(configurationDataProvider, nameof(configurationDataProvider));

            this._configurationDataProvider = configurationDataProvider;
            // Resolves the id through the IConfiguration entry of the schema, so HandledDataTypes
            // holds exactly this one id.
            var configurationDataTypeId = dataSchema.GetData(typeof(IConfiguration)).DataTypeId;
            this.HandledDataTypes = new[] { configurationDataTypeId };
        }

        public IReadOnlyList<DataTypeId> HandledDataTypes { get; }

        public NewModelOperationData GetData(NewModelOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            // Looks up by the operation's ModelId, while the other overloads key on RootObject and
            // RepositoryObjectId.
            var configuration = _configurationDataProvider.GetData(operation.ModelId, readAccess.DataAccess);
            return new NewModelOperationData(operation, configuration);
        }

        public SetRootObjectInModelOperationData GetData(SetRootObjectInModelOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));

            var configuration = _configurationDataProvider.GetData(operation.RootObject, readAccess.DataAccess);
            return new SetRootObjectInModelOperationData(operation, configuration);
        }

        public NewInstanceOperationData GetData(NewInstanceOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));

            var configuration = _configurationDataProvider.GetData(operation.RepositoryObjectId, readAccess.DataAccess);
            // The same configuration object is passed for both configuration arguments of
            // NewInstanceOperationData.
            return new NewInstanceOperationData(operation, configuration, configuration);
        }
    }
}
