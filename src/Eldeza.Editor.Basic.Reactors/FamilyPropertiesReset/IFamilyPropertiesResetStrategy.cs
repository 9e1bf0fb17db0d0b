using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset;

/// <summary>
/// Names a way of resetting the stored values of a <typeparamref name="TFamily"/> family; the resetter picks the
/// executor whose <see cref="IFamilyPropertiesResetStrategyExecutor{TFamily}.ResetStrategyType"/> is the strategy type.
/// </summary>
public interface IFamilyPropertiesResetStrategy<TFamily>
    where TFamily : class, IPredefinedFamilyFacade
{
}
