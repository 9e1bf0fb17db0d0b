using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset;

/// <summary>
/// Resets the stored values of a <typeparamref name="TFamily"/> family as one reset strategy says.
/// </summary>
public interface IFamilyPropertiesResetStrategyExecutor<TFamily>
    where TFamily : class, IPredefinedFamilyFacade
{
    /// <summary>
    /// The strategy interface this executor carries out.
    /// </summary>
    Type ResetStrategyType { get; }

    /// <summary>
    /// Clears the values of <paramref name="family"/> the strategy resets.
    /// </summary>
    void ResetProperties(PredefinedFamily<TFamily> family);
}
