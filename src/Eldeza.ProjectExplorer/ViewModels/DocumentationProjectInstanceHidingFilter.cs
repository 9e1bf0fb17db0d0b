/*
 * Supplies a stateless visibility rule for product structure instances that looks only at each
 * descriptor's kind, so the result never depends on earlier calls.
 */
namespace Eldeza.ProjectExplorer.ViewModels
{
    using Eldeza.ModelsRepository.DataCache;
    using Eldeza.Product.Gui;

    /// <inheritdoc cref="IProductStructureInstanceVisibilityFilter" />
    internal sealed class DocumentationProjectInstanceHidingFilter : IProductStructureInstanceVisibilityFilter
    {
        /// <inheritdoc />
        public bool IsVisible(IProductInstanceGuiDescriptor instanceDescriptor)
        {
            // A null descriptor throws here, before its kind is read.
            Guard.ThrowIf.Argument.IsNull(instanceDescriptor);

            // Documentation instances are always hidden; every other kind is visible.
            return instanceDescriptor.Kind switch
            {
                ProductInstanceKind.DocumentationProject => false,
                _ => true,
            };
        }
    }
}
