/*
 * Exposes the families of a product or product instance as an IFamilyPropertyValuesProvider keyed
 * by family facade id. It holds a family composition and a connection adapter, and leaves the
 * choice of per-family provider to the abstract GetPropertyValuesProvider. Subclasses override
 * that hook to pick evaluated values or instance field ids. A lookup runs from facade id to
 * family, then to the per-family provider, then to the field value.
 */
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Utils.ObjectWithEveryFamily;

[NamingConvention(NamingConvention.NounPhrase)]
internal abstract class RemoteFamilyPropertyValuesProviderBase
    : IFamilyPropertyValuesProvider
{
    private readonly IRemoteProductInstanceWithEveryFamilyConnectionAdapter _connectionAdapter;
    private readonly IReadOnlyFamilyComposition _familyComposition;

    /// <summary>
    /// Subclass hook, called for every family that PropertyValues enumerates and for each
    /// successful TryGetValues lookup. It receives the stored adapter so that per-family providers
    /// resolve references through the same connection.
    /// </summary>
    protected abstract RemotePropertyValuesProviderBase GetPropertyValuesProvider(IReadOnlyFamily family,
                                                                                  IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter);

    protected RemoteFamilyPropertyValuesProviderBase(IReadOnlyFamilyComposition familyComposition,
                                                     IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter)
    {
        Guard.ThrowIf.Argument.IsNull(connectionAdapter, nameof(connectionAdapter));
        Guard.ThrowIf.Argument.IsNull(familyComposition, nameof(familyComposition));

        _familyComposition = familyComposition;
        _connectionAdapter = connectionAdapter;
    }

    /// <inheritdoc />
    public IEnumerable<KeyValuePair<FamilyFacadeId, IPropertyValuesProvider>> PropertyValues
        => _familyComposition.Families.Select(family => new KeyValuePair<FamilyFacadeId, IPropertyValuesProvider>(family.FamilyDescription.FacadeId,
                                                                                                                   GetPropertyValuesProvider(family,
                                                                                                                                             _connectionAdapter)));

    /// <inheritdoc />
    public bool TryGetValues(FamilyFacadeId facadeId,
                             [MaybeNullWhen(false)] out IPropertyValuesProvider valuesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));

        // A null family means the composition has no family for this facade id, and that becomes a
        // false return rather than an exception.
        var family = _familyComposition.FirstOrDefaultFamily(facadeId);
        if (family is null)
        {
            valuesProvider = default;
            return false;
        }

        valuesProvider = GetPropertyValuesProvider(family, _connectionAdapter);

        return true;
    }

    /// <summary>
    /// Two-step lookup: the facade part of the hierarchical id selects the family, then that
    /// family's provider resolves the field part. A missing family and a missing field both give
    /// false.
    /// </summary>
    public bool TryGetValue(FamilyFieldIdInHierarchy familyFieldId,
                            [MaybeNullWhen(false)] out object value)
    {
        Guard.ThrowIf.Argument.IsNull(familyFieldId, nameof(familyFieldId));

        if (!TryGetValues(familyFieldId.FacadeId, out var provider))
        {
            value = default;
            return false;                    
        }

        return provider.TryGetValue(familyFieldId.FieldId, out value);
    }
}
