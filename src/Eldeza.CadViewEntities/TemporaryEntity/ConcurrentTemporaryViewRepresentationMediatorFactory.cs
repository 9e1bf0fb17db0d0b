/*
 * Creates temporary view representation mediators, pairing each representation with the single
 * draw creator injected at construction. No per-call state is kept, and every Create returns a new
 * mediator.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewEntities.TemporaryEntity
{
    /// <summary>
    /// The attribute ties one instance to each lifetime scope tagged with IProjectLifetimeTag, so
    /// all mediators made in that scope share one draw creator.
    /// </summary>
    [InstancePerMatchingLifetimeScopeAttribute(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentTemporaryViewRepresentationMediatorFactory : IConcurrentTemporaryViewRepresentationMediatorFactory
    {
        private readonly IConcurrentGiDrawForVisualisationCreator _giDrawForVisualisationCreator;
        public ConcurrentTemporaryViewRepresentationMediatorFactory(IConcurrentGiDrawForVisualisationCreator giDrawForVisualisationCreator)
        {
            ThrowIf.Argument.IsNull(giDrawForVisualisationCreator, "giDrawForVisualisationCreator");
            this._giDrawForVisualisationCreator = giDrawForVisualisationCreator;
        }
        public ITemporaryViewRepresentationMediator<TRepresentation> Create<TRepresentation>(TRepresentation representation) where TRepresentation : class, ITemporaryViewRepresentation
        {
            // A null representation fails here, naming this method's parameter, before any
            // mediator is built.
            ThrowIf.Argument.IsNull(representation, "representation");
            // Each call builds a fresh mediator, so two calls with the same representation yield
            // two distinct mediators.
            return new TemporaryViewRepresentationMediator<TRepresentation>(representation, _giDrawForVisualisationCreator);
        }
    }
}
