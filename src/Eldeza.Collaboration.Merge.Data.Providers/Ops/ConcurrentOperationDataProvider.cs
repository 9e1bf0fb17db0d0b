/*
 * Keeps one map per merge-session lifetime scope from each operation type to the specific data
 * provider that handles it. It also offers an extension that fetches data for a whole list of
 * operations. The constructor wraps every injected IConcurrentSpecificOperationDataProvider in a
 * ConcurrentSpecificOperationDataProviderAdapter, so typed providers for different operations can
 * share one dictionary keyed by Type.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;
using Eldeza.Utils;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed partial class ConcurrentOperationDataProvider : IConcurrentOperationDataProvider
{
    private readonly ConstantDictionary<Type, IConcurrentSpecificOperationDataProviderAdapter> _providers;

    public ConcurrentOperationDataProvider( IEnumerable<IConcurrentSpecificOperationDataProvider> specificProviders )
    {
        Guard.ThrowIf.Argument.IsNull( specificProviders );

        // Each adapter is closed over the same generic arguments as the provider's
        // IConcurrentSpecificOperationDataProvider<,> implementation, and the provider is passed
        // both as the object to inspect and as the last argument. Single throws unless the builder
        // yields exactly one adapter for that provider.
        _providers = specificProviders
                    .Select(
                         provider => AdapterBuilder
                                    .BuildAdaptersWithSameGenericArgumentsAsObjectGenericInterface
                                     <IConcurrentSpecificOperationDataProvider,
                                         IConcurrentSpecificOperationDataProviderAdapter>(
                                          provider,
                                          typeof(IConcurrentSpecificOperationDataProvider<,>),
                                          typeof(ConcurrentSpecificOperationDataProviderAdapter<,>),
                                          provider
                                      )
                                    .Single()
                     )
                    .ToConstantDictionary( adapter => adapter.OperationType );

        // The keys are the adapters' OperationType values, that is, each TOperation argument. The
        // check requires that none of them is a generic type and reports the given message
        // otherwise.
        _providers.Keys.ForEach(
            operationType =>
            {
                Guard.ThrowIf.Precondition.Failed(
                    !operationType.IsGenericType, "Specific operation data provider handles generic operation"
                );
            }
        );
    }
}

public static class ConcurrentOperationDataProviderExtensions
{
    /// <summary>
    /// Makes one GetData call per operation, in input order, so the result has the same count and
    /// order as the input.
    /// </summary>
    public static ConstantList<IOperationData> GetData( this IConcurrentOperationDataProvider dataProvider,
                                                        ReadOnlyList<Operation> operations,
                                                        IMergeRepositoryReadAccess readAccess )
    {
        Guard.ThrowIf.Argument.IsNull( readAccess );
        Guard.ThrowIf.Argument.IsNull( dataProvider );
        // operations is a struct; IsValid false means a default, uninitialized list, which is
        // rejected rather than treated as empty.
        Guard.ThrowIf.Argument.IsStructNotInitialized( operations.IsValid, nameof(operations) );

        // An empty input returns the shared empty list without calling the provider at all.
        if ( operations.IsEmpty )
        {
            return ConstantList<IOperationData>.Empty;
        }

        return operations.ToConstantList( o => dataProvider.GetData( o, readAccess ) );
    }
}
