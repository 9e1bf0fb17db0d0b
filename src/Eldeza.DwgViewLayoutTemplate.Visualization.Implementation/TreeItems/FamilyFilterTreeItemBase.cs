using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Resources;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.TemplateConfigurationTreeView.Items;
using Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders;
using Eldeza.WPF.Controls;

using Prisarix.Common.Guard;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems
{
    /// <summary>
    /// Базовый класс для классов элементов в дереве конфигурации шаблона компоновочного вида, с фильтром по семейству
    /// </summary>
    internal abstract class FamilyFilterTreeItemBase
        : TemplateConfigurationFamilyFilterItem <PropertyFilterTreeItem>, IDwgViewTemplateFamilyFilterTreeItem
    {
        /// <summary>
        /// The parent is fixed at construction, so a moved item is represented by a new instance
        /// rather than a reparented one.
        /// </summary>
        private readonly InstanceFilterTreeItem _parent;

        #region Constructor
        /// <summary>
        /// инициализация экземпляра класса
        /// </summary>
        /// <param name="id">Идентификатор элемента в дереве конфигурации шаблона компоновочного вида, с фильтром по семейству</param>
        /// <param name="facadeData">Фасадные данные семейства фильтра компоновочного вида</param>
        /// <param name="parent">Родительский элемент</param>
        /// <param name="validator">Валидатор элемента в дереве конфигурации шаблона компоновочного вида</param>
        /// <param name="userDefined">true, если условия выполнения фильтра задается пользователем, false, если условие накладывается ядром для требуемой связи</param>
        protected FamilyFilterTreeItemBase(
            DwgViewTemplateFamilyFilterId? id,
            IFamilyFacadeData facadeData,
            InstanceFilterTreeItem parent,
            IConcurrentTemplateConfigurationTreeItemValidator validator,
            bool userDefined)
                : base(facadeData, id?.FamilyId(), parent, validator)
        {
            // The base constructor receives these arguments before this point, so these checks run
            // after the base has seen them.
            Guard.ThrowIf.Argument.IsNull(facadeData, nameof(facadeData));
            Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
            _parent = parent;
            // Derived classes pass true for a free filter the user edits, and false for the fixed
            // obligatory and forbidden kinds.
            UserDefined = userDefined;
        }

        #endregion Constructor
        #region Properties

        /// <summary>
        /// true, если условия выполнения фильтра задается пользователем, false, если условие накладывается ядром для требуемой связи
        /// </summary>
        public bool UserDefined { get; }

        /// <summary>
        /// The parent is exposed only through the movable-item interface, so callers reach it only
        /// when moving or pasting items.
        /// </summary>
        ITemplateConfigurationTreeViewItem ITemplateConfigurationTreeViewMovableItem.Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// Описание копируемого объекта
        /// </summary>
        public string CopyingDescription
        {
            // The copy and paste captions are the same for every family filter kind, so the
            // derived classes do not override them.
            get { return Eldeza.DwgViewLayoutTemplate.Visualization.Resources.Strings.CopyFamilyFilter; }
        }

        /// <summary>
        /// Описание вставляемого объекта
        /// </summary>
        public string PastingDescription
        {
            get { return Eldeza.DwgViewLayoutTemplate.Visualization.Resources.Strings.PasteFamilyFilter; }
        }

        /// <summary>
        /// Описание ошибки вставки в объект. Если HasValue == true, то вставка будет запрещена с выводом указанного комментария
        /// </summary>
        public string PasteTargetDisabledDescription
        {
            // This is returned unconditionally, so no item can be pasted into a family filter.
            get { return Eldeza.DwgViewLayoutTemplate.Visualization.Resources.Strings.UnableToPasteToFamilyFilterDescription; }
        }

        #endregion Properties
        #region IDwgViewTemplateFamilyFilterTreeItem Members

        /// <summary>
        /// Идентификатор семейства в хранилище
        /// </summary>
        internal FamilyFacadeId FacadeId
        {
            // This reads from FacadeData, which the base class holds. It gives the family's
            // identifier in the repository.
            get { return FacadeData.FacadeId; }
        }

        /// <summary>
        /// Поясняющий комментарий для выбора расположения семейства фильтра
        /// </summary>
        public override string FamilyLocationClarification
        {
            get { return Eldeza.ModelsRepository.BasicData.Resources.Strings.DwgViewTemplateFamilyLocationDescription; }
        }

        /// <summary>
        /// Поясняющий комментарий для выбора расположения семейства фильтра при его отсутствии
        /// </summary>
        public override string AbsenceFamilyLocationClarification =>
            Eldeza.ModelsRepository.BasicData.Resources.Strings.DwgViewTemplateAbsenceFamilyLocationDescription;

        #endregion IDwgViewTemplateFamilyFilterTreeItem Members
        #region Internals

        /// <summary>
        /// Converts the untyped base Id into the typed family filter id. A null Id, for an item not
        /// yet stored, gives null.
        /// </summary>
        internal DwgViewTemplateFamilyFilterId? GetTypedId()
        {
            var baseId = Id;
            return baseId == null ? (DwgViewTemplateFamilyFilterId?)null : new DwgViewTemplateFamilyFilterId(baseId.Value);
        }

        #endregion Internals
    }
}
