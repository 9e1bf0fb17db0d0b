namespace Eldeza.CadContextMenu;

using System;

/// <param name="Index">Сквозной номер команды.</param>
/// <param name="Command">Команда меню.</param>
/// <param name="Group">Имя группы.</param>
internal readonly record struct IndexedMenuCommand(uint Index, MenuCommand Command, string Group);
