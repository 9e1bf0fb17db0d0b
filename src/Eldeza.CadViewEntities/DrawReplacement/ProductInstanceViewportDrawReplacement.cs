/*
 * Binds the shared instance-walking logic to viewport draws. Its factory builds a fresh object
 * over the injected viewport replacements on every Create call, so each result keeps its own
 * lookup table and one-shot initialization state.
 */
using Eldeza.CadPlatform;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadViewEntities.DrawReplacement
{
    internal sealed class ProductInstanceViewportDrawReplacement : ProductInstanceDrawReplacement<IGiViewportDraw, IViewportDrawReplacement>
    {
        public ProductInstanceViewportDrawReplacement(IReadOnlyList<IViewportDrawReplacement> drawReplacements)
            : base(drawReplacements)
        {
            Guard.ThrowIf.Argument.IsNull(drawReplacements);
        }
    }

    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ProductInstanceViewportDrawReplacementFactory : IFactory<IProductInstanceDrawReplacement<IGiViewportDraw>>
    {
        private readonly IReadOnlyList<IViewportDrawReplacement> _drawReplacements;

        public ProductInstanceViewportDrawReplacementFactory(IReadOnlyList<IViewportDrawReplacement> drawReplacements)
        {
            Guard.ThrowIf.Argument.IsNull(drawReplacements);

            _drawReplacements = drawReplacements;
        }

        public IProductInstanceDrawReplacement<IGiViewportDraw> Create(ILifetime lifetime)
        {
            // The lifetime argument is ignored, and every call returns a new, uninitialized object
            // that must be initialized before Provide returns anything.
            return new ProductInstanceViewportDrawReplacement(_drawReplacements);
        }
    }
}
