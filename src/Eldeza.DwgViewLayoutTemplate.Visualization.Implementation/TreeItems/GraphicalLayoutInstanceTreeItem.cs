using System.Drawing;

using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Resources;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.TemplateConfigurationTreeView.Items;
using Eldeza.Windows.Input;
using Eldeza.WPF.Controls;

using Prisarix.Common.Guard;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems
{
    /// <summary>
    /// Элемент дерева конфигурации компоновочного вида, представляющий графический лист
    /// </summary>
    internal sealed class GraphicalLayoutInstanceTreeItem 
        : TemplateConfigurationTreeViewItemBase <InstanceFilterTreeItem>, IGraphicalLayoutInstanceTreeItem
    {
        /// <summary>
        /// Kept separately from the base Name so the page edits a plain string, while the tree
        /// shows formatted text.
        /// </summary>
        private string _layoutName;
        #region Constructor
        /// <summary>
        /// Инициализация экземпляра класса
        /// </summary>
        /// <param name="name">Имя экземпляра листа</param>
        /// <param name="graphicalLayoutKind">Тип листа чертежа</param>
        /// <param name="parent">Родительский элемент дерева конфигурации шаблона компоновочного вида</param>
        /// <param name="id">Id экземпляра листа</param>
        /// <param name="graphicalLayoutId">Id графического листа</param>
        public GraphicalLayoutInstanceTreeItem(
            string name,
            GraphicalLayoutKind graphicalLayoutKind,
            DwgViewTemplateRootTreeItem parent,
            DwgViewTemplateGraphicalLayoutMatcherId? id = null, 
            ProductInstanceId? graphicalLayoutId = null) : base(name, parent)
        {
            // The base constructor already received name and parent, so these checks run after it.
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            // id and graphicalLayoutId are null when the sheet instance has not yet been stored or
            // has no source sheet.
            Id = id;
            _layoutName = name;
            GraphicalLayoutKind = graphicalLayoutKind;
            // Kept as the concrete root type, so a sheet can only sit directly under the template
            // root.
            Parent = parent;
            GraphicalLayoutId = graphicalLayoutId;
        }

        #endregion Constructor
        #region NamedItem members

        /// <summary>
        /// Идентификатор элемента, присущий всем объектам иерархии
        /// </summary>
        public DwgViewTemplateGraphicalLayoutMatcherId? Id { get; }

        /// <summary>
        /// Идентификатор листа, являющегося шаблоном для создания экземпляра
        /// </summary>
        public ProductInstanceId? GraphicalLayoutId { get; }

        /// <summary>
        /// Вид графического листа: можно создавать экземпляры листов только определённого вида (силовые, технологические, компоновочные)
        /// </summary>
        public GraphicalLayoutKind GraphicalLayoutKind { get; }

        /// <summary>
        /// Родительский элемент в дереве конфигурации шаблона компоновочного вида
        /// </summary>
        private DwgViewTemplateRootTreeItem Parent { get; }

        /// <summary>
        /// Описание того, что любое объекты типа реализующего интерфейс не можгут вставляться в выбранный объект
        /// </summary>
        public string PasteTargetDisabledDescription
        {
            // This is returned unconditionally, so nothing can be pasted into a sheet item.
            get { return Eldeza.DwgViewLayoutTemplate.Visualization.Resources.Strings.UnableToPasteToGraphicalLayoutDescription; }
        }

        ITemplateConfigurationTreeViewItem ITemplateConfigurationTreeViewMovableItem.Parent
        {
            get { return Parent; }
        }

        /// <summary>
        /// Имя объекта
        /// </summary>
        [NameFromResourceInPropertyPage(nameof(Eldeza.ModelsRepository.BasicData.Resources.Strings.GraphicalLayoutName), typeof(Eldeza.ModelsRepository.BasicData.Resources.Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Eldeza.ModelsRepository.BasicData.Resources.Strings.Name), typeof(Eldeza.ModelsRepository.BasicData.Resources.Strings))]
        public string GraphicalLayoutInstanceName
        {
            get { return _layoutName; }
            set
            {
                // A null name is rejected before any state changes, so the field and the label
                // stay in step.
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                _layoutName = value;
                // Listeners are notified first, then the tree label is rebuilt from the same
                // string.
                OnPropertyChanged(nameof(GraphicalLayoutInstanceName));
                base.Name = new FormattedText(_layoutName);
            }
        }

        #endregion NamedItem members
        #region IGraphicalLayoutInstanceTreeItem members

        /// <summary>
        /// Иконка
        /// </summary>
        public override Bitmap Icon
        {
            get { return Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Resources.Images.Square; }
        }


        #endregion IGraphicalLayoutInstanceTreeItem members
    }
}
