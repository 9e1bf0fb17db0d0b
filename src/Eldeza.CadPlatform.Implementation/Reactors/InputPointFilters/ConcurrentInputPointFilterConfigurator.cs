/*
 * Holds an enabled flag for input-point filtering, one instance per project lifetime scope.
 */
namespace Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters
{
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;

    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal class ConcurrentInputPointFilterConfigurator : IConcurrentInputPointFilterConfigurator
    {
        /// <summary>
        /// Starts false, so filtering reads as disabled until EnableFilter is called.
        /// </summary>
        private bool _enabled;

        public void EnableFilter()
        {
            _enabled = true;
        }

        public void DisableFilter()
        {
            _enabled = false;
        }

        public bool Enabled() => _enabled;
    }
}
