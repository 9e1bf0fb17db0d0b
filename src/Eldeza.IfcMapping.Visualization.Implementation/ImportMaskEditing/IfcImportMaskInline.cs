using System.Windows.Documents;
using Eldeza.ExpressionEditor.Visualization;

namespace Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing
{
    /// <summary>
    /// Реализует <see cref="System.Windows.Documents.Inline"/> для отображения
    /// <see cref="IfcImportMaskDependencySubstring"/>.
    /// </summary>
    public sealed class IfcImportMaskInline : ExpressionInlineBase
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="IfcImportMaskInline"/>
        /// для представления значений по умолчанию.
        /// </summary>
        public IfcImportMaskInline()
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="IfcImportMaskInline"/>
        /// для представления значений, хранимых в экземпляре <see cref="IfcImportMaskDependencySubstring"/>.
        /// </summary>
        /// <param name="substring">
        /// Экземпляр подстроки, содержащий значения для отображения.
        /// </param>
        internal IfcImportMaskInline(IfcImportMaskDependencySubstring substring)
            : base(substring,
                  substring.HasError ? ErrorForeground : AtomicForeground,
                  AtomicFontWeight)
        {
            Guard.ThrowIf.Argument.IsNull(substring, nameof(substring));
        }
    }
}
