/*
 * Stores per-viewport information in an immutable dictionary that is always replaced as a whole,
 * so readers of ViewportInformations get a consistent snapshot without locks. Writers pass a
 * transform and its context to SpinInterlocked.CompareExchange. Keys are added only by
 * EnsureContains or ReplaceAllWithDefaults, and UpdateInformationIfTracked only rewrites keys that
 * are already present.
 */
using System.Collections.Immutable;
using Eldeza.Functional;
using Eldeza.MeshDecimation;
using Eldeza.Utils;

namespace Eldeza.CadViewEntities.GraphicDetailLevels;

/// <summary>
/// Хранит информацию о вьюпортах
/// </summary>
/// <typeparam name="TKey"> Тип ключа, идентифицирующего вьюпорты </typeparam>
public abstract class ConcurrentViewportsInformationCollector<TKey>
    : IConcurrentViewportsInformationCollector<TKey>
{
    private ImmutableDictionary<TKey, ViewportInformation> _viewportInformations = ImmutableDictionary<TKey, ViewportInformation>.Empty;

    /// <summary>
    /// Получает информацию, сохраненную в данном коллекторе 
    /// </summary>
    public ImmutableDictionary<TKey, ViewportInformation> ViewportInformations => _viewportInformations;

    public void EnsureContains(TKey key)
    {
        Guard.ThrowIf.Argument.IsNull(key);

        // An existing entry is returned unchanged, so repeated calls never reset stored results.
        SpinInterlocked.CompareExchange(ref _viewportInformations,
                                        (val, ctx) =>
                                            val.ContainsKey(ctx.key)
                                                ? val
                                                : val.SetItem(ctx.key, ctx.defaultState),
                                        (key, defaultState: ViewportInformation.Default));
    }

    public void UpdateInformationIfTracked(TKey                    key,
                                           PrecisionRange          precision,
                                           IFrustumCullingResult   frustumCullingResult)
    {
        Guard.ThrowIf.Argument.IsNull(key);
        Guard.ThrowIf.Argument.IsNull(frustumCullingResult);

        var state = new ViewportInformation(frustumCullingResult, precision);

        // An untracked key leaves the map unchanged, so a late result for a viewport already
        // removed cannot bring its entry back.
        SpinInterlocked.CompareExchange(ref _viewportInformations,
                                        (val, ctx) =>
                                            val.ContainsKey(ctx.key)
                                                ? val.SetItem(ctx.key, ctx.state)
                                                : val,
                                        (key, state));
    }

    public void Remove(TKey key)
    {
        Guard.ThrowIf.Argument.IsNull(key);

        SpinInterlocked.CompareExchange(ref _viewportInformations,
                                        (val, ctx) => val.Remove(ctx),
                                        key);
    }

    protected void ReplaceAllWithDefaults(IReadOnlySet<TKey> keys)
    {
        Guard.ThrowIf.Argument.IsNull(keys);

        var builder = ImmutableDictionary.CreateBuilder<TKey, ViewportInformation>();

        foreach (var key in keys)
            builder.Add(key, ViewportInformation.Default);

        // Swaps in a fresh map in one step, which drops keys not in the set and resets all the
        // others to ViewportInformation.Default.
        Interlocked.Exchange(ref _viewportInformations, builder.ToImmutable());
    }
}
