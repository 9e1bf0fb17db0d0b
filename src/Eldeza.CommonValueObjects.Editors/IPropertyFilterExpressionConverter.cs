using System.Windows.Data;

namespace Eldeza.CommonValueObjects.Editors;

/// <summary>
/// Shows a property filter expression as its text.
/// </summary>
public interface IPropertyFilterExpressionConverter : IValueConverter
{
}
