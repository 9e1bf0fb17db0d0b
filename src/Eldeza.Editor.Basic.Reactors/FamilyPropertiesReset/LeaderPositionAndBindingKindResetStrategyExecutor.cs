/*
 * Counterpart of the position-preserving leader reset. Matched to
 * ILeaderPositionAndBindingKindResetStrategy, it clears only the position and binding kind
 * properties by passing the family to the injected facade's ClearPositionAndBindingKindProperties.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.LeadersTransformation;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class LeaderPositionAndBindingKindResetStrategyExecutor : IFamilyPropertiesResetStrategyExecutor<ILeaderBase>
{
    /// <summary>
    /// The facade through which the clearing is done. It is the executor's only state.
    /// </summary>
    private readonly IConcurrentLeaderFamilyPropertyAccessFacade _leaderFamilyPropertyAccessFacade;

    /// <inheritdoc />
    public LeaderPositionAndBindingKindResetStrategyExecutor(IConcurrentLeaderFamilyPropertyAccessFacade leaderFamilyPropertyAccessFacade)
    {
        // The facade is required and checked once here. Each later ResetProperties call relies on
        // it being non-null.
        Guard.ThrowIf.Argument.IsNull(leaderFamilyPropertyAccessFacade, nameof(leaderFamilyPropertyAccessFacade));
        _leaderFamilyPropertyAccessFacade = leaderFamilyPropertyAccessFacade;
    }

    /// <inheritdoc />
    public Type ResetStrategyType => typeof(ILeaderPositionAndBindingKindResetStrategy);

    /// <inheritdoc />
    public void ResetProperties(PredefinedFamily<ILeaderBase> leaderFamily) => _leaderFamilyPropertyAccessFacade.ClearPositionAndBindingKindProperties(leaderFamily);
}
