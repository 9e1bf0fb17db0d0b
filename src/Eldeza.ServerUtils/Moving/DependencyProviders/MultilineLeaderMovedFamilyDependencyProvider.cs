/*
 * Dependency provider for moved families whose facade is IMultilineLeader. All behaviour comes
 * from LeaderMovedFamilyDependencyProvider, to which this class only passes the transformation
 * provider.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.SpaceModel;

namespace Eldeza.ServerUtils.Moving.DependencyProviders
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class MultilineLeaderMovedFamilyDependencyProvider : LeaderMovedFamilyDependencyProvider<IMultilineLeader>
    {
        public MultilineLeaderMovedFamilyDependencyProvider(IConcurrentProductInstanceTransformationProvider instanceTransformationProvider)
            : base(instanceTransformationProvider)
        {
            // This null check runs only after the base constructor has already received the
            // argument.
            Guard.ThrowIf.Argument.IsNull(instanceTransformationProvider, nameof(instanceTransformationProvider));
        }
    }
}
