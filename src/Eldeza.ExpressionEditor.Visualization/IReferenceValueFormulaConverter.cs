using System.Windows.Data;

namespace Eldeza.ExpressionEditor.Visualization;

/// <summary>
/// Shows a tree item's reference value formula as the text of its pieces.
/// </summary>
public interface IReferenceValueFormulaConverter : IValueConverter
{
}
