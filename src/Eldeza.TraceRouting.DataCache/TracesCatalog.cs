/*
 * Wraps a dictionary of trace infos keyed by product id and uses it for membership, description
 * and name lookups.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.TraceRouting.DataCache;

public sealed record TracesCatalog(ConstantDictionary<ProductId, TraceInfo> TraceProductInfos)
{
    /// <summary>
    /// Checks the key only and never reads the stored info.
    /// </summary>
    public bool ContainsProduct(ProductId traceProductId) => this.TraceProductInfos.ContainsKey(traceProductId);

    /// <summary>
    /// On a miss the out description is null and false is returned, so callers must test the result
    /// before using the value.
    /// </summary>
    public bool TryGetTraceDescription(ProductId traceProductId, [MaybeNullWhen(false)] out TraceProductDescription traceProductDescription)
    {
        if (this.TraceProductInfos.TryGetValue(traceProductId, out var traceProductInfo))
        {
            traceProductDescription = traceProductInfo.TraceProductDescription;
            return true;
        }

        traceProductDescription = null;
        return false;
    }

    /// <summary>
    /// Uses the same lookup as TryGetTraceDescription but returns the info's product name; an
    /// unknown id gives null and false.
    /// </summary>
    public bool TryGetTraceProductName(ProductId traceProductId, [MaybeNullWhen(false)] out string traceProductName)
    {
        if (this.TraceProductInfos.TryGetValue(traceProductId, out var traceProductInfo))
        {
            traceProductName = traceProductInfo.ProductName;
            return true;
        }

        traceProductName = null;
        return false;
    }
}
