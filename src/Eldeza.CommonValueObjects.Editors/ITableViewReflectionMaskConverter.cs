using System.Windows.Data;

namespace Eldeza.CommonValueObjects.Editors;

/// <summary>
/// Shows a table view column reflection's mask as its text.
/// </summary>
public interface ITableViewReflectionMaskConverter : IValueConverter;
