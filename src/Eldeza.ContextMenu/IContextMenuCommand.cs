namespace Eldeza.ContextMenu;

/// <summary>
/// A context menu command of items of type <typeparamref name="T"/>: its descriptor and its executor joined.
/// </summary>
public interface IContextMenuCommand<T> : IContextMenuCommandDescriptor<T>, IContextMenuCommandExecutor<T> where T : class
{
}
