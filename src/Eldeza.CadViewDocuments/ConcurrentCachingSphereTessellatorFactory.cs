/*
 * Hands out one shared caching sphere tessellator per pair of horizontal and vertical line counts.
 * The tessellator is built on the first request for a pair and reused afterwards. Every lookup and
 * insert runs under a spin lock. The most recently returned pair is remembered, so a repeated
 * request for the same counts skips the dictionary lookup.
 */
namespace Eldeza.CadViewDocuments;

/// <summary>
/// По запросам на разрешение делает и раздает CachingSphereTessellator-ы.
/// </summary>
/// <remarks>
/// Реализует паттерн multiton.
/// </remarks>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentCachingSphereTessellatorFactory : IConcurrentSphereTessellatorFactory
{
    /// <summary>
    /// Capacity passed to each CachingSphereTessellator this factory creates.
    /// </summary>
    private const Int32 CacheCapacity = 1000;

    private readonly Dictionary<(Int32 horizontalLines, Int32 verticalLines), CachingSphereTessellator> _tessellators = new();
    /// <summary>
    /// Kept as a mutable, non-readonly field because SpinLock is a struct; calling Enter or Exit
    /// through a readonly field would act on a copy and not lock this instance.
    /// </summary>
    private SpinLock _spinlock;
    private (Int32 horizontalLines, Int32 verticalLines) _lastUsedKey;
    private CachingSphereTessellator? _lastUsedTessellator;

    /// <inheritdoc />
    public ISphereTessellator Create(int horizontalLines, int verticalLines)
    {
        var key = (horizontalLines, verticalLines);
        var lockTaken = false;
        try
        {
            _spinlock.Enter(ref lockTaken);
            if (_lastUsedKey.Equals(key))
            {
                return _lastUsedTessellator!;
            }

            if (!_tessellators.TryGetValue(key, out var tessellator))
            {
                tessellator = new CachingSphereTessellator(new SphereTessellator(horizontalLines,
                        verticalLines),
                    CacheCapacity);
                _tessellators.Add((horizontalLines, verticalLines), tessellator);
            }

            // The fast-path key and tessellator are written together while the lock is held, so a
            // later reader under the same lock sees a matching pair.
            _lastUsedKey = key;
            _lastUsedTessellator = tessellator;

            return tessellator;
        }
        finally
        {
            if (lockTaken)
            {
                _spinlock.Exit(useMemoryBarrier: false);
            }
        }
    }
}
