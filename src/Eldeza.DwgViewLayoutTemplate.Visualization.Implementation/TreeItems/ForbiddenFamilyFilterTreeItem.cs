using System.Drawing;

using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Resources;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders;

using Prisarix.Common.Guard;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems
{
    /// <summary>
    /// Запрещающий фильтр по семейству в дереве конфигурации шаблона компоновочного вида
    /// </summary>
    internal sealed class ForbiddenFamilyFilterTreeItem : FamilyFilterTreeItemBase
    {
        #region Constructor
        /// <summary>
        /// инициализация экземпляра класса
        /// </summary>
        /// <param name="id">Идентификатор элемента в дереве конфигурации шаблона компоновочного вида, с фильтром по семейству</param>
        /// <param name="facadeData">Фасадные данные семейства фильтра компоновочного вида</param>
        /// <param name="parent">Родительский элемент</param>
        /// <param name="validator">Валидатор элемента в дереве конфигурации шаблона компоновочного вида</param>
        public ForbiddenFamilyFilterTreeItem(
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
        /// Условие выполнения фильтра
        /// </summary>
        [NameFromResourceInPropertyPage(nameof(Eldeza.ModelsRepository.BasicData.Resources.Strings.ImposedCondition), typeof(Eldeza.ModelsRepository.BasicData.Resources.Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Eldeza.ModelsRepository.BasicData.Resources.Strings.FilterByFamily), typeof(Eldeza.ModelsRepository.BasicData.Resources.Strings))]
        [ClarificationFromResourceInPropertyPage(nameof(Eldeza.ModelsRepository.BasicData.Resources.Strings.ImposedConditionDescription), typeof(Eldeza.ModelsRepository.BasicData.Resources.Strings))]
        [ReadOnlyInPropertyPage]
        public override FilterByFamilyCondition Condition
        {
            // A forbidden filter always requires the family to be absent. The setter ignores
            // writes, and the page shows the value read-only.
            get { return FilterByFamilyCondition.NotContains; }
            set { }
        }

        /// <summary>
        /// Расположение семейства фильтра
        /// </summary>
        [NameFromResourceInPropertyPage(nameof(Eldeza.ModelsRepository.BasicData.Resources.Strings.FamilyLocation), typeof(Eldeza.ModelsRepository.BasicData.Resources.Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Eldeza.ModelsRepository.BasicData.Resources.Strings.FilterByFamily), typeof(Eldeza.ModelsRepository.BasicData.Resources.Strings))]
        [ReadOnlyInPropertyPage]
        [VisibilityFromItemPropertyInPropertyPage(nameof(AbsenceFamilyLocationVisibility))]
        public override AbsenceFamilyLocation AbsenceFamilyLocation
        {
            // The location is fixed to Self for this kind. It is shown only when the base's
            // AbsenceFamilyLocationVisibility allows it.
            get { return AbsenceFamilyLocation.Self; }
            set { }
        }


        /// <summary>
        /// Иконка
        /// </summary>
        public override Bitmap Icon
        {
            // An empty circle marks a forbidden filter, and a filled circle marks an obligatory
            // one.
            get { return Images.EmptyCircle; }
        }

        #endregion TemplateConfigurationFamilyFilterItem Overrides
    }
}
