using Eldeza.ClientUI.CommonControls.Resources;
using Eldeza.ContextMenu;
using Strings = Eldeza.IfcMapping.Visualization.Resources.Strings;
using Eldeza.IfcMapping.Visualization.TreeItems;
using System.Drawing;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    /// <summary>
    /// Дескриптор команды "Скопировать правило конвертации для семейства" контекстного меню в дереве XML-профиля 
    /// настроек IFC-сопоставлений
    /// </summary>
    internal sealed class IfcMappingProfileCopyFamilyTranslationRuleContextMenuCommandDescriptor
        : IContextMenuCommandDescriptor<IIfcMappingProfileTreeItem>
    {
        /// <summary>
        /// ИД команды
        /// </summary>
        public string Id => "IfcMappingProfileCopyFamilyTranslationRuleContextMenuCommand";

        /// <summary>
        /// Наименование команды
        /// </summary>
        public string Name => Strings.CopyFamilyTranslationRule;

        /// <summary>
        /// Иконка команды
        /// </summary>
        public Bitmap Icon => Images.Copy;

        /// <summary>
        /// Место команды в контекстном меню
        /// </summary>
        public ILocation Location { get; } = new RootLocation();
    }
}
