using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset;

/// <summary>
/// Resets the stored values of <typeparamref name="TFamily"/> families by the strategy the caller names.
/// </summary>
public interface IConcurrentFamilyPropertiesResetter<TFamily>
    where TFamily : class, IPredefinedFamilyFacade
{
    /// <summary>
    /// Runs the executor of <typeparamref name="TResetStrategy"/> on <paramref name="family"/>.
    /// </summary>
    void ResetProperties<TResetStrategy>(PredefinedFamily<TFamily> family)
        where TResetStrategy : IFamilyPropertiesResetStrategy<TFamily>;
}
