/*
 * Dependency provider for moved families whose facade is ISimpleLeader. It adds nothing to
 * LeaderMovedFamilyDependencyProvider beyond fixing the type argument.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.SpaceModel;

namespace Eldeza.ServerUtils.Moving.DependencyProviders
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class SimpleLeaderMovedFamilyDependencyProvider : LeaderMovedFamilyDependencyProvider<ISimpleLeader>
    {
        public SimpleLeaderMovedFamilyDependencyProvider(IConcurrentProductInstanceTransformationProvider instanceTransformationProvider)
            : base(instanceTransformationProvider)
        {
            // This check runs after the base constructor has already been given the value.
            Guard.ThrowIf.Argument.IsNull(instanceTransformationProvider, nameof(instanceTransformationProvider));
        }
    }
}
