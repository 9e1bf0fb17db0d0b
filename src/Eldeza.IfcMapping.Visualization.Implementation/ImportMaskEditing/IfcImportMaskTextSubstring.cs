using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing
{
    /// <summary>
    /// Реализует <see cref="IIfcImportMaskSubstring"/> для текста.
    /// </summary>
    internal sealed class IfcImportMaskTextSubstring : TextExpressionSubstring<IfcImportMaskReferenceBuilder>,
        IIfcImportMaskSubstring
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="IfcImportMaskTextSubstring"/>.
        /// </summary>
        /// <param name="text">
        /// Текст подстроки.
        /// </param>
        public IfcImportMaskTextSubstring(string text)
            : base(text)
        {
            // The text may be empty, but it must not be null.
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));
        }
    }
}
