using System.Drawing;

using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;

namespace Eldeza.Constructions.ClientCommands.AddChildConstruction;

/// <summary>
/// Представляет сведения о команде добавления дочернего конструктева в модель.
/// </summary>
internal sealed class AddChildConstructionCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
   #region Свойства (IContextMenuCommandDescriptor)

   /// <summary>
   /// Возвращает идентификатор команды.
   /// </summary>
   public override string Id => "AddChildConstructionCommand";

   /// <summary>
   /// Возвращает размещение команды на панели управления.
   /// </summary>
   public override ILocation Location { get; } = new RootLocation();

   /// <summary>
   /// Возвращает имя команды.
   /// </summary>
   public override string Name { get; } = Resources.Strings.AddChildConstructionMenuItem;

   /// <summary>
   /// Возвращает иконку команды.
   /// </summary>
   public override Bitmap Icon { get; } = Resources.Images.AddChildConstruction;

   #endregion
}
