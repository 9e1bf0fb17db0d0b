/*
 * Extends the predefined facade with a Name property, declared as editable and locked by default.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

public interface IMultipleFamilyFacade : IPredefinedFamilyFacade
{
    [FamilyProperty(nameof(Name), nameof(Name), nameof(Name), PropertyEditMode.Editable, null, LockState.LockDefault, null)]
    string Name { get; }
}
