using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TemplateConfigurationTreeView;

namespace Eldeza.ExpressionEditor.Visualization
{
    /// <summary>
    /// Формула для ветвления дерева
    /// </summary>
    public sealed record ReferenceValueFormulaOfTreeItem(
        ReferenceValueFormula Formula,
        ITemplateConfigurationTreeViewPropertyFilterItem TreeItem)
    {
        /// <summary>
        /// Пустая формула
        /// </summary>
        public static readonly ReferenceValueFormulaOfTreeItem Empty = new(ReferenceValueFormula.Empty, new EmptyTemplateConfigurationTreePropertyFilterItem());
    }
}
