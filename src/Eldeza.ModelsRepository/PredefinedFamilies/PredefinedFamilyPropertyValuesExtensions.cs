using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Clears the values an instance of a predefined family stores, so its properties read their defaults again.
/// </summary>
public static class PredefinedFamilyPropertyValuesExtensions
{
    /// <summary>
    /// Clears the instance value of every property of <paramref name="family"/> whose field id is not in
    /// <paramref name="keptPropertyIds"/>, locked ones included (a family made by a template keeps its properties
    /// locked, and a reset takes it back to the template whatever the lock); an empty list clears them all.
    /// </summary>
    public static void ClearPropertyInstanceValuesExcept<TFacade>(this PredefinedFamily<TFacade> family, ConstantList<DataValueFieldId> keptPropertyIds)
        where TFacade : class, IPredefinedFamilyFacade
    {
        foreach (var property in family.AsRepositoryObject().GetProperties())
        {
            if (!keptPropertyIds.Contains(property.PropertyDescription.PropertyId))
            {
                property.ClearInstanceValueIgnoringLock();
            }
        }
    }
}
