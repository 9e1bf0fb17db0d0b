namespace Eldeza.TableView.DataProvider;

/// <summary>
/// Итог контроля содержимого табличного вида; флаги сочетаются.
/// </summary>
[Flags]
public enum TableViewContentControlStatus
{
    Ok = 0,
    DuplicatedRows = 1,
    LostInstances = 2
}
