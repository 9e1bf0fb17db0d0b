/*
 * Gathers the type-specific dependency providers supplied by the container, with one instance per
 * application lifetime scope. Each provider is indexed by the operation type it declares.
 */
using System;
using System.Collections.Generic;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider;


[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed partial class ConcurrentOperationDependenciesProvider : IConcurrentOperationDependenciesProvider
{
    readonly ConstantDictionary<Type, IConcurrentSpecificOperationDependenciesProvider> _providers;


    public ConcurrentOperationDependenciesProvider(IEnumerable<IConcurrentSpecificOperationDependenciesProvider> providers)
    {
        Guard.ThrowIf.Argument.IsNull(providers);

        // Keying by OperationType lets a provider be selected from an operation's type.
        _providers = providers.ToConstantDictionary(provider => provider.OperationType);
    }
}
