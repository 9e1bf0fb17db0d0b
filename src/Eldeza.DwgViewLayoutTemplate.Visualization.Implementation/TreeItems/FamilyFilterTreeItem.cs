using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Resources;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders;

using Prisarix.Common.Guard;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems
{
    /// <summary>
    /// Элемент в дереве конфигурации шаблона компоновочного вида. С фильтром по семейству
    /// </summary>
    internal sealed class FamilyFilterTreeItem : FamilyFilterTreeItemBase
    {
        #region Constructor
        /// <summary>
        /// Инициализация экземпляра класса
        /// </summary>
        /// <param name="id">Идентификатор элемента в дереве конфигурации шаблона компоновочного вида. С фильтром по семейству</param>
        /// <param name="facadeData">Фасадные данные семейства фильтра компоновочного вида</param>
        /// <param name="parent">Родительский элемент</param>
        /// <param name="validator">Валидатор элемента в дереве конфигурации шаблона компоновочного вида</param>
        public FamilyFilterTreeItem(
            DwgViewTemplateFamilyFilterId? id,
            IFamilyFacadeData facadeData,
            InstanceFilterTreeItem parent,
            IConcurrentTemplateConfigurationTreeItemValidator validator)
                : base(id, facadeData, parent, validator, true)
        {
            // These checks repeat the base class checks, so null arguments fail here with the same
            // parameter names whichever class is built.
            Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
            // facadeData supplies the family that the filter matches.
            Guard.ThrowIf.Argument.IsNull(facadeData, nameof(facadeData));
            // A family filter always sits under an instance filter, so the parent cannot be null.
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
        }

        #endregion Constructor
    }
}
