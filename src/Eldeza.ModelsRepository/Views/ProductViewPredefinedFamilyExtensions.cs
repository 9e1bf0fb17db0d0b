using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Views;

/// <summary>
/// Adds predefined single families to product views, handing the added family back through a
/// variable the caller keeps across several views.
/// </summary>
public static class ProductViewPredefinedFamilyExtensions
{
    /// <summary>
    /// Tries to add the single family <typeparamref name="TFacade"/> to <paramref name="view"/>;
    /// when it is added, <paramref name="family"/> holds it afterwards, otherwise it keeps its value.
    /// </summary>
    public static bool TryAddPredefinedFamily<TFacade>(this IProductView view, ref ViewPredefinedFamily<TFacade> family)
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        Guard.ThrowIf.Argument.IsNull(view);
        if (!view.TryAddPredefinedFamily(out ViewPredefinedFamily<TFacade> added))
        {
            return false;
        }

        family = added;
        return true;
    }
}
