// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a context menu the host shows.
namespace Prisarix.CadInterop.EditorContextMenu
{
    /// <summary>
    /// A context menu built for the host's editor. No member of it is called by the built plug-in code, so the stand-in holds none.
    /// </summary>
    public interface IContextMenu;
}
