/*
 * Lock behaviours that FamilyProperty attributes declare for family properties.
 */
namespace Eldeza.ModelsRepository.PredefinedFamilies;

public enum LockState
{
    AlwaysLock,
    AlwaysUnlockOnEmptyContext,
    LockDefault
}
