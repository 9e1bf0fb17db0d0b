namespace Eldeza.CadContextMenu;

using Prisarix.CadInterop.EditorContextMenu;

/// <summary>
/// Отслеживает границы групп команд и вставляет сепараторы в меню.
/// </summary>
internal sealed class MenuGroupTracker
{
    /// <summary>
    /// Null until the first command, so the first group never compares against a previous one.
    /// </summary>
    private string? _lastGroup;
    private bool    _hasItems;

    /// <summary>
    /// Вставляет сепаратор, если это не первая команда и группа сменилась.
    /// </summary>
    /// <param name="menu">Контекстное меню AutoCAD.</param>
    /// <param name="group">Группа текущей команды.</param>
    public void AppendSeparatorIfNeeded(IContextMenu menu, string group)
    {
        Guard.ThrowIf.Argument.IsNull(menu);

        // No separator goes before the first item, and consecutive commands from the same group
        // stay together; the order commands arrive in decides where separators fall.
        if (_hasItems && group != _lastGroup)
            menu.AppendSeparator();

        _hasItems     = true;
        _lastGroup    = group;
    }
}
