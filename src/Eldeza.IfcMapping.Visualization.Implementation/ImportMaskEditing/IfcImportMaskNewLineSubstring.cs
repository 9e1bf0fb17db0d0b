using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing
{
    /// <summary>
    /// Реализует <see cref="IIfcImportMaskSubstring"/> для представления перевода строки.
    /// </summary>
    internal sealed class IfcImportMaskNewLineSubstring : NewLineExpressionSubstring<IfcImportMaskReferenceBuilder>,
        IIfcImportMaskSubstring
    {
    }
}
