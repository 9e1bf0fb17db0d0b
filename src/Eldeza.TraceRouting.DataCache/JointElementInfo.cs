/*
 * Groups a cached product entry with its joint element product and list of joint elements, and
 * exposes their name and type.
 */
using System.Collections.Generic;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.TraceRouting.DataCache;

public sealed record JointElementInfo(IDataCacheEntry<IProductData> ProductData, JointElementProduct JointElementProduct, IReadOnlyList<JointElement> JointElements)
{
    /// <summary>
    /// Evaluated on every access, so each read calls GetProductName on the cache entry again.
    /// </summary>
    public string ProductName => ProductData.GetProductName();

    public JointElementType JointElementType => this.JointElementProduct.JointElementType;
}
