using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Services;

namespace Eldeza.Editor.Basic.Reactors.Views;

/// <summary>
/// Extension methods for <see cref="IViewPath"/>.
/// </summary>
internal static class ViewPathExtensions
{
    /// <summary>
    /// Adds the "copy" postfix to the constant name.
    /// </summary>
    /// <param name="viewPath">The view path.</param>
    /// <param name="fieldIdProvider">The field identifier provider.</param>
    public static void AddCopyPostfixToConstantName(
        this IPredefinedFamily<IViewPath> viewPath,
        IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
    {
        Guard.ThrowIf.Argument.IsNull(viewPath);
        Guard.ThrowIf.Argument.IsNull(fieldIdProvider);

        var nameProperty = viewPath.AsRepositoryObject().GetProperty<string>(
            fieldIdProvider.FromPredefinedFacade<IViewPath, string>(
                f => f.ViewName));

        // Names that cannot hold a constant value are left unchanged rather than overwritten.
        if (!nameProperty.IsConstantAllowed)
        {
            return;
        }

        // Appends to the evaluated name, so a view named "Plan" becomes "Plan - " followed by the
        // localized copy postfix.
        nameProperty.SetValue(
            nameProperty.Evaluate().Value +
            " - " +
            Resources.Strings.CopyPostfix);
    }
}
