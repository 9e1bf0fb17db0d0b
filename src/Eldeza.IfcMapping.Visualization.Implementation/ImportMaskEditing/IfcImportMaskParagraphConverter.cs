/*
 * Supplies the factory methods of the generic paragraph converter for import mask substrings. A
 * line break becomes an IfcImportMaskNewLineSubstring, and any text becomes an
 * IfcImportMaskTextSubstring; the text must not be null.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization;

namespace Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing
{
    /// <summary>
    /// Реализует <see cref="ExpressionParagraphConverterBase{TSubstring}"/> для
    /// <see cref="IIfcImportMaskSubstring"/>.
    /// </summary>
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class IfcImportMaskParagraphConverter :
                                  ExpressionParagraphConverterBase<IIfcImportMaskSubstring>
    {
        /// <inheritdoc/>
        protected override IIfcImportMaskSubstring CreateNewLineSubstring()
        {
            return new IfcImportMaskNewLineSubstring();
        }

        /// <inheritdoc/>
        protected override IIfcImportMaskSubstring CreateTextSubstring(string text)
        {
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));

            return new IfcImportMaskTextSubstring(text);
        }
    }
}
