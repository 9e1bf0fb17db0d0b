using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Resources;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders;

using Prisarix.Common.Guard;

using System.Drawing;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems
{
    /// <summary>
    /// Обязательный фильтр по семейству в дереве конфигурации шаблона компоновочного вида
    /// </summary>
    internal sealed class ObligatoryFamilyFilterTreeItem : FamilyFilterTreeItemBase
    {
        #region Constructor
        /// <summary>
        /// инициализация экземпляра класса
        /// </summary>
        /// <param name="id">Идентификатор элемента в дереве конфигурации шаблона компоновочного вида, с фильтром по семейству</param>
        /// <param name="facadeData">Фасадные данные семейства фильтра компоновочного вида</param>
        /// <param name="parent">Родительский элемент</param>
        /// <param name="validator">Валидатор элемента в дереве конфигурации шаблона компоновочного вида</param>
        public ObligatoryFamilyFilterTreeItem(
            DwgViewTemplateFamilyFilterId? id,
            IFamilyFacadeData facadeData,
            InstanceFilterTreeItem parent,
            IConcurrentTemplateConfigurationTreeItemValidator validator)
                : base(
                    id,
                    facadeData,
                    parent,
                    validator,
                    false)
        {
            // These checks repeat the base class checks, so a null argument fails for this type
            // too.
            Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
            Guard.ThrowIf.Argument.IsNull(facadeData, nameof(facadeData));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
        }

        #endregion Constructor
        #region TemplateConfigurationFamilyFilterItem Overrides

        /// <summary>
        /// Иконка
        /// </summary>
        public override Bitmap Icon
        {
            // A filled circle marks an obligatory filter, and an empty circle marks a forbidden
            // one.
            get { return Images.Circle; }
        }


        /// <summary>
        /// Условие выполнения фильтра
        /// </summary>
        [NameFromResourceInPropertyPage(nameof(Eldeza.ModelsRepository.BasicData.Resources.Strings.ImposedCondition), typeof(Eldeza.ModelsRepository.BasicData.Resources.Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Eldeza.ModelsRepository.BasicData.Resources.Strings.FilterByFamily), typeof(Eldeza.ModelsRepository.BasicData.Resources.Strings))]
        [ClarificationFromResourceInPropertyPage(nameof(Eldeza.ModelsRepository.BasicData.Resources.Strings.ImposedConditionDescription), typeof(Eldeza.ModelsRepository.BasicData.Resources.Strings))]
        [ReadOnlyInPropertyPage]
        public override FilterByFamilyCondition Condition
        {
            // An obligatory filter always requires the family to exist. Writes are ignored, and
            // the page shows the value read-only.
            get { return FilterByFamilyCondition.Contains; }
            set { }
        }

        /// <summary>
        /// Расположение семейства фильтра
        /// </summary>
        [NameFromResourceInPropertyPage(nameof(Eldeza.ModelsRepository.BasicData.Resources.Strings.FamilyLocation), typeof(Eldeza.ModelsRepository.BasicData.Resources.Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Eldeza.ModelsRepository.BasicData.Resources.Strings.FilterByFamily), typeof(Eldeza.ModelsRepository.BasicData.Resources.Strings))]
        [ReadOnlyInPropertyPage]
        [VisibilityFromItemPropertyInPropertyPage(nameof(FamilyLocationVisibility))]
        public override FamilyLocation FamilyLocation
        {
            // The location is fixed to Self. It is shown only when the base's
            // FamilyLocationVisibility allows it.
            get { return FamilyLocation.Self; }
            set { }
        }

        #endregion TemplateConfigurationFamilyFilterItem Overrides
    }
}
