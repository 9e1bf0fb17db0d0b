/*
 * Specialises the instance-walking draw replacement for world draws. Each Create call of its
 * factory returns a separate object over the same injected world replacements. Initializing one
 * object therefore never fills the lookup table of another.
 */
using Eldeza.CadPlatform;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadViewEntities.DrawReplacement
{
    internal sealed class ProductInstanceWorldDrawReplacement : ProductInstanceDrawReplacement<IGiWorldDraw, IWorldDrawReplacement>
    {
        public ProductInstanceWorldDrawReplacement(IReadOnlyList<IWorldDrawReplacement> drawReplacements)
            : base(drawReplacements)
        {
            Guard.ThrowIf.Argument.IsNull(drawReplacements);
        }
    }

    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ProductInstanceWorldDrawReplacementFactory : IFactory<IProductInstanceDrawReplacement<IGiWorldDraw>>
    {
        private readonly IReadOnlyList<IWorldDrawReplacement> _drawReplacements;

        public ProductInstanceWorldDrawReplacementFactory(IReadOnlyList<IWorldDrawReplacement> drawReplacements)
        {
            Guard.ThrowIf.Argument.IsNull(drawReplacements);

            _drawReplacements = drawReplacements;
        }

        public IProductInstanceDrawReplacement<IGiWorldDraw> Create(ILifetime lifetime)
        {
            // Lifetime goes unused here. The caller receives a new object whose Provide yields
            // null until Initialize runs.
            return new ProductInstanceWorldDrawReplacement(_drawReplacements);
        }
    }
}
