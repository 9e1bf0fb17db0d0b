/*
 * Evaluated-value counterpart of RemoteFamilyPropertyInstanceFieldIdProvider. The base class calls
 * GetPropertyValuesProvider for each family it enumerates or looks up, and this subclass returns a
 * RemotePropertyValuesProvider, whose lookups evaluate each property and return its value.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using System.CodeDom.Compiler;

namespace Eldeza.ModelsRepository.Utils.ObjectWithEveryFamily;

[NamingConvention(NamingConvention.NounPhrase)]
internal sealed class RemoteFamilyPropertyValuesProvider : RemoteFamilyPropertyValuesProviderBase
{
    public RemoteFamilyPropertyValuesProvider(Products.IReadOnlyFamilyComposition familyComposition,
                                              IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter)
        : base(familyComposition, connectionAdapter)
    {
        Guard.ThrowIf.Argument.IsNull(connectionAdapter, nameof(connectionAdapter));
        Guard.ThrowIf.Argument.IsNull(familyComposition, nameof(familyComposition));
    }

    protected override RemotePropertyValuesProviderBase GetPropertyValuesProvider(Families.IReadOnlyFamily family,
                                                                                    IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter)
    {
        Guard.ThrowIf.Argument.IsNull(connectionAdapter, nameof(connectionAdapter));
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));

        // Built fresh on each call, so repeated lookups of the same family create new providers
        // that share only the family and the adapter.
        return new RemotePropertyValuesProvider(family, connectionAdapter);
    }
}
