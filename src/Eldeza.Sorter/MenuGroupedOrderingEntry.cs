namespace Eldeza.Sorter;

/// <summary>
/// Представляет запись о порядке отображения элемента в меню.
/// </summary>
/// <param name="Name">Имя элемента</param>
/// <param name="Group">Имя группы</param>
public readonly record struct MenuGroupedOrderingEntry(string Name, string? Group);
