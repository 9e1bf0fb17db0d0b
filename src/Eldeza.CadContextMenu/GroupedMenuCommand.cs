namespace Eldeza.CadContextMenu;

/// <param name="Command">Экземпляр команды.</param>
/// <param name="Group">Имя группы.</param>
public sealed record GroupedMenuCommand(MenuCommand Command, string Group);
