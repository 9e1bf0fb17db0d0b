using System.Windows.Data;

namespace Eldeza.CommonValueObjects.Editors;

/// <summary>
/// Shows a table view group's columns sorting order as its text.
/// </summary>
public interface ITableViewColumnsSortingOrderConverter : IValueConverter;
