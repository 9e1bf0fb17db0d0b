/*
 * Wraps a product's family-values provider as an object with every family. A product sits at the
 * top of the parent chain, so TryGetParentObject always reports that it has no parent.
 */
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Utils.ObjectWithEveryFamily;

internal sealed class RemoteProductWithEveryFamily : IProductWithEveryFamily
{
    public IFamilyPropertyValuesProvider FamiliesPropertyValuesProvider { get; }

    public RemoteProductWithEveryFamily(RemoteFamilyPropertyValuesProviderBase familyPropertyValuesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(familyPropertyValuesProvider, nameof(familyPropertyValuesProvider));
        FamiliesPropertyValuesProvider = familyPropertyValuesProvider;
    }

    public bool TryGetParentObject([MaybeNullWhen(false)] out IObjectWithEveryFamily parentObject)
    {
        parentObject = default;
        return false;
    }
}
