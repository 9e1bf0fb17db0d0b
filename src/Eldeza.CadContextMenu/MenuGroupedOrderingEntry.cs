namespace Eldeza.CadContextMenu
{
    /// <param name="Name">Имя команды.</param>
    /// <param name="Group">Имя группы.</param>
    internal readonly record struct MenuGroupedOrderingEntry(string Name, string Group);
}
