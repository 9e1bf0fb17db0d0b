using Eldeza.ExpressionEditor.Visualization.Substring;

namespace Eldeza.TableView.Visualization.Substrings;

/// <summary>
/// One piece of a table view cell mask (text, line break, property, counter or sum) that writes its
/// placeholder into a <see cref="TableViewMaskReferenceBuilder"/>.
/// </summary>
public interface IMaskSubstring : IExpressionSubstring<TableViewMaskReferenceBuilder>;
