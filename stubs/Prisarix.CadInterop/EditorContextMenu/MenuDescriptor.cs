// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the handle of a context menu attached to a custom entity class.
namespace Prisarix.CadInterop.EditorContextMenu
{
    /// <summary>
    /// A context menu the host attached to an entity class; removing the menu takes this handle.
    /// </summary>
    public sealed record MenuDescriptor(CadObjectDescriptor ObjectDescriptor, IEditorUIContextMenu Menu);
}
