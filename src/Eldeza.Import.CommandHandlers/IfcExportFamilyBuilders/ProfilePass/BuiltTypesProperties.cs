/*
 * Gives read-only lookup of built type properties for each product and family pair. The dictionary
 * is kept by reference, not copied, so pairs added to the source later are still visible through
 * it.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass;

internal sealed record BuiltTypesProperties
{
    private readonly IReadOnlyDictionary<ProductFamilyId, BuiltProperties> _builtTypesProperties;

    public BuiltTypesProperties(IReadOnlyDictionary<ProductFamilyId, BuiltProperties> builtTypesProperties)
    {
        Guard.ThrowIf.Argument.IsNull(builtTypesProperties);

        _builtTypesProperties = builtTypesProperties;
    }

    public IEnumerable<BuiltProperties> BuiltProperties => _builtTypesProperties.Values;

    public bool TryGetTypeProperties(ProductFamilyId productFamilyId, [MaybeNullWhen(false)] out BuiltProperties builtProperties)
    {
        Guard.ThrowIf.Argument.IsNull(productFamilyId);
        // Returns false for a pair that was never recorded, such as a type for which no property
        // was accepted.
        return _builtTypesProperties.TryGetValue(productFamilyId, out builtProperties);
    }
}
