/*
 * Leader-family reset that keeps position and binding. The executor is matched to
 * ILeaderFullExceptPositionAndBindingResetStrategy and hands the family to the injected
 * IConcurrentLeaderFamilyPropertyAccessFacade, whose ClearPropertiesExceptPositionAndBinding does
 * the clearing. This class holds no other state.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.LeadersTransformation;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class LeaderFullExceptPositionAndBindingResetStrategyExecutor : IFamilyPropertiesResetStrategyExecutor<ILeaderBase>
{
    private readonly IConcurrentLeaderFamilyPropertyAccessFacade _leaderFamilyPropertyAccessFacade;

    /// <inheritdoc />
    public LeaderFullExceptPositionAndBindingResetStrategyExecutor(IConcurrentLeaderFamilyPropertyAccessFacade leaderFamilyPropertyAccessFacade)
    {
        // The facade is required. It is checked once here, and ResetProperties then uses it
        // without a further null check.
        Guard.ThrowIf.Argument.IsNull(leaderFamilyPropertyAccessFacade, nameof(leaderFamilyPropertyAccessFacade));
        _leaderFamilyPropertyAccessFacade = leaderFamilyPropertyAccessFacade;
    }

    /// <inheritdoc />
    public Type ResetStrategyType => typeof(ILeaderFullExceptPositionAndBindingResetStrategy);

    /// <inheritdoc />
    public void ResetProperties(PredefinedFamily<ILeaderBase> leaderFamily) => _leaderFamilyPropertyAccessFacade.ClearPropertiesExceptPositionAndBinding(leaderFamily);
}
