// Stand-in for the CAD host's interop library (Prisarix.CadInterop): an entry of a context menu.
namespace Prisarix.CadInterop.EditorContextMenu
{
    /// <summary>
    /// An entry of a context menu: a command item (<see cref="Index"/>), a popup (<see cref="Popup"/>),
    /// or a separator (no label).
    /// </summary>
    public sealed record ContextMenuItem(uint Index, string? Label, IContextMenu? Popup);
}
