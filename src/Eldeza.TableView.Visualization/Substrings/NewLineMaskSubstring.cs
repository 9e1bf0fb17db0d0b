/*
 * Line-break substring for a table-view mask that reuses the shared newline base and changes only
 * the placeholder it writes.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ExpressionEditor.Visualization.Substring;

namespace Eldeza.TableView.Visualization.Substrings
{
    public sealed class NewLineMaskSubstring :
        NewLineExpressionSubstring<TableViewMaskReferenceBuilder>,
        IMaskSubstring
    {
        private const int Index = 0;

        public override void AddReferenceAndPlaceholder(TableViewMaskReferenceBuilder referenceBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(referenceBuilder, nameof(referenceBuilder));

            // Nothing besides the text is added to the builder, so every line break writes the
            // same "{l0}".
            referenceBuilder.Append($"{{l{Index}}}");
        }
    }
}
