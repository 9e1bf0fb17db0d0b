/*
 * Issues markers whose values increase from 1 within each project scope instance.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentGsMarkerFactory : IConcurrentGsMarkerFactory
    {
        private int _counter;

        public GsMarker New()
        {
            // Interlocked.Increment gives concurrent callers distinct values. Past int.MaxValue
            // the counter wraps to negative.
            return new GsMarker(new System.IntPtr(System.Threading.Interlocked.Increment(ref _counter)));
        }
    }
}
