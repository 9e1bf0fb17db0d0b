using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Editor.Basic.Reactors.Tables
{
    /// <summary>
    /// Reads whether a table view profile product holds a captured table template.
    /// </summary>
    internal static class TableTemplateProductExtensions
    {
        /// <summary>
        /// True when the product holds the root family of a table template, as
        /// <see cref="TableTemplateFamilies.Write"/> adds it when a template is captured.
        /// </summary>
        /// <param name="product">The table view profile product.</param>
        public static bool HasCapturedTableTemplate(this IReadOnlyProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product);

            return product.ContainsPredefinedFamilies<ITableTemplate>();
        }
    }
}
