using System.Linq;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Products;

/// <summary>
/// Finds a product instance's predefined family by a facade base type: the first family whose
/// facade interface derives from the type. Added for Eldeza.Constructions's construction insertions, which look a
/// construction family up by its base facade.
/// </summary>
public static class ProductInstancePredefinedFamilyByBaseType
{
    /// <summary>
    /// Read-only lookup; false when no family's facade derives from <typeparamref name="T"/>.
    /// </summary>
    public static bool TryGetPredefinedFamilyByBaseType<T>(this IReadOnlyProductInstance productInstance,
        out ReadOnlyProductInstancePredefinedFamily<T> family)
        where T : class, IPredefinedFamilyFacade
    {
        Guard.ThrowIf.Argument.IsNull(productInstance);
        foreach (var found in productInstance.GetPredefinedFamilies<T>())
        {
            family = found;
            return true;
        }

        family = default;
        return false;
    }

    /// <summary>
    /// Editable lookup with the same rule as the read-only one.
    /// </summary>
    public static bool TryGetPredefinedFamilyByBaseType<T>(this IProductInstance productInstance,
        out ProductInstancePredefinedFamily<T> family)
        where T : class, IPredefinedFamilyFacade
    {
        Guard.ThrowIf.Argument.IsNull(productInstance);
        var predefinedFamily = productInstance.Families
            .Select(f => f.AsRepositoryObject())
            .OfType<IPredefinedFamily>()
            .FirstOrDefault(f => typeof(T).IsAssignableFrom(f.PredefinedFamilyDescription.IfaceType));
        if (predefinedFamily == null)
        {
            family = default;
            return false;
        }

        family = new ProductInstancePredefinedFamily<T>(predefinedFamily);
        return true;
    }
}
