// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's context menu factory.
namespace Prisarix.CadInterop.EditorContextMenu
{
    /// <summary>
    /// Builds empty context menus, kept in memory.
    /// </summary>
    public sealed class ContextMenuFactory
    {
        public IContextMenu Create() => new ContextMenu();
    }
}
