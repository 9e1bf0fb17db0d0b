using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;

namespace Eldeza.ProjectDemo;

/// <summary>
/// Дескриптор контекстного меню родительского элемента дерева изделий.
/// </summary>
internal sealed class AddAttachedDocumentContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    /// <summary>
    /// Уникальный текстовый идентификатор неисполняемой команды.
    /// </summary>
    public override string Id { get; } = "AddAttachedDocumentContextMenuCommand";


    /// <summary>
    /// Описатель расположения кнопки в контекстном меню предка элемента дерева изделий.
    /// </summary>
    public override ILocation Location { get; } = new RootLocation();


    /// <summary>
    /// Отображаемое имя неисполняемой команды.
    /// </summary>
    public override string Name { get; } = Resources.Strings.AddAttachedDocument;


    /// <summary>
    /// Иконка.
    /// </summary>
    public override System.Drawing.Bitmap Icon { get; } =
        ProjectExplorer.Resources.Images.AttachedDocument;
}
