/*
 * Plugs field-id output into the family-level provider machinery. The base class walks a family
 * composition and, once per family, asks this subclass for a per-family provider. This subclass
 * answers with a RemotePropertyInstanceFieldIdsProvider, so property lookups yield InstanceFieldId
 * values instead of evaluated values, wrapped with a reference object for reference properties.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using System.CodeDom.Compiler;

namespace Eldeza.ModelsRepository.Utils.ObjectWithEveryFamily;

[NamingConvention(NamingConvention.NounPhrase)]
internal sealed class RemoteFamilyPropertyInstanceFieldIdProvider : RemoteFamilyPropertyValuesProviderBase
{
    public RemoteFamilyPropertyInstanceFieldIdProvider(Products.IReadOnlyFamilyComposition familyComposition,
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

        // A new provider is built on every call and nothing is cached.
        return new RemotePropertyInstanceFieldIdsProvider(family, connectionAdapter);
    }
}
