/*
 * Cache-miss strategy that ignores misses, shared as one stateless static Instance.
 */
namespace Eldeza.CadViewDocuments.Projection;

internal sealed class SkipParametricPartCacheMiss : IParametricPartCacheMissStrategy
{
    public static readonly SkipParametricPartCacheMiss Instance = new SkipParametricPartCacheMiss();

    public void OnCacheMiss(Guid partId)
    {
    }
}
