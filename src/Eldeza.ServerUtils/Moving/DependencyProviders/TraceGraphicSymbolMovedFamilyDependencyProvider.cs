/*
 * Dependency provider for moved families whose facade is ITraceGraphicSymbol, built on
 * GraphicSymbolMovedFamilyDependencyProvider. Unlike the leader providers, this class is not
 * sealed.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.SpaceModel;

namespace Eldeza.ServerUtils.Moving.DependencyProviders
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal class TraceGraphicSymbolMovedFamilyDependencyProvider : GraphicSymbolMovedFamilyDependencyProvider<ITraceGraphicSymbol>
    {
        public TraceGraphicSymbolMovedFamilyDependencyProvider(IConcurrentProductInstanceTransformationProvider instanceTransformationProvider)
            : base(instanceTransformationProvider)
        {
            // The base constructor has already received the argument by the time this check runs.
            Guard.ThrowIf.Argument.IsNull(instanceTransformationProvider, nameof(instanceTransformationProvider));
        }
    }
}
