using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate;

/// <summary>
/// Gives a product instance's data with every family, if its cache entry holds it.
/// </summary>
internal delegate bool InstanceWithEveryFamilyProvider(ProductInstanceId productInstanceId,
    [MaybeNullWhen(false)] out IInstanceWithEveryFamily instanceWithEveryFamily);
