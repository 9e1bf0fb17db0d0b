using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;

namespace Eldeza.ProjectDemo;

/// <summary>
/// Дескриптор контекстного меню родительского элемента дерева изделий.
/// </summary>
internal sealed class AddReferenceDocumentContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    /// <summary>
    /// Уникальный текстовый идентификатор неисполняемой команды.
    /// </summary>
    public override string Id { get; } = "AddReferenceDocumentContextMenuCommand";


    /// <summary>
    /// Описатель расположения кнопки в контекстном меню предка элемента дерева изделий.
    /// </summary>
    public override ILocation Location { get; } = new RootLocation();


    /// <summary>
    /// Отображаемое имя неисполняемой команды.
    /// </summary>
    public override string Name { get; } = Resources.Strings.AddReferenceDocument;


    /// <summary>
    /// Иконка.
    /// </summary>
    public override System.Drawing.Bitmap Icon { get; } =
        ProjectExplorer.Resources.Images.ReferenceDocument;
}
