/*
 * Extension that rejects a null family and then marks every property returned by the family's
 * GetProperties as auto-unlockable.
 */
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.FamiliesByTemplate;

public static class PredefinedFamilyAutoUnlockExtensions
{
    public static void MakeAllPropertiesAutoUnlockable(this IPredefinedFamily family)
    {
        Guard.ThrowIf.Argument.IsNull(family);
        foreach (var property in family.GetProperties())
            property.MakeAutoUnlockable();
    }
}
