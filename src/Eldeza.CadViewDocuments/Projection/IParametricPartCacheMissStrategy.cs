using System;

namespace Eldeza.CadViewDocuments.Projection;

internal interface IParametricPartCacheMissStrategy
{
    /// <summary>
    /// Told of a parametric part whose mesh the cache does not hold.
    /// </summary>
    void OnCacheMiss(Guid partId);
}
