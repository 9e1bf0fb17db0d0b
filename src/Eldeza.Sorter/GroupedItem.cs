namespace Eldeza.Sorter;

/// <summary>
/// Представляет отсортированный элемент.
/// </summary>
/// <param name="Item">Элемент</param>
/// <param name="Group">Группа</param>
/// <typeparam name="T">Тип элемента</typeparam>
public readonly record struct GroupedItem<T>(T Item, string? Group);
