namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems
{
    using System;
    using System.Collections.Generic;

    using Eldeza.Functional;
    using Eldeza.IfcMapping.Visualization.Resources;
    using Eldeza.IfcMapping.Visualization.TreeItems;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.TemplateConfigurationTreeView;

    using Prisarix.Collections.WriteProtected.ReadOnly.List;

    /// <summary>
    /// Элемент дерева, соотвествующий соответствию между объектом Revit и объектом IFC.
    /// </summary>
    internal sealed class IfcMappingProfileInstanceTranslationRuleTreeItem : TemplateConfigurationTreeViewItemBase<IfcMappingProfileFamilyTranslationRuleTreeItem>, IIfcMappingProfileInstanceTranslationRuleTreeItem
    {
        /// <summary>
        /// Родительский элемент.
        /// </summary>
        private readonly IIfcMappingProfileClassTranslationRuleTreeItem _parent;

        /// <summary>
        /// Экземпляр класса, занимающийся подсчётом использования свойств IFC.
        /// </summary>
        private readonly IfcPropertyUsageCounter _ifcPropertyUsageCounter = new IfcPropertyUsageCounter();

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="IfcMappingProfileInstanceTranslationRuleTreeItem"/>.
        /// </summary>
        /// <param name="id">
        /// Строковый идентификатор элемента.
        /// </param>
        /// <param name="name">
        /// Текст отображаемый в узле.
        /// </param>
        /// <param name="parent">
        /// Родительский элемент.
        /// </param>
        public IfcMappingProfileInstanceTranslationRuleTreeItem(IfcMappingInstanceTranslationRuleId? id, string name, IIfcMappingProfileClassTranslationRuleTreeItem parent)
            : base(name, parent)
        {
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));

            this.Id = id;
            this._parent = parent;

            // Every change to the tree structure reruns the full duplicate check, so usage counts
            // never outlive an added, removed or moved property rule.
            this.TreeStructureChanged += (_, _) => this.CheckPropertyTranslationRulesForErrors();
        }

        /// <summary>
        /// Получает строковый идентификатор элемента.
        /// </summary>
        public IfcMappingInstanceTranslationRuleId? Id { get; }

        /// <summary>
        /// Получает описание операции копирования.
        /// </summary>
        public string CopyingDescription => Strings.CopyInstanceTranslationRule;

        /// <summary>
        /// Получает описание операции вставки.
        /// </summary>
        public string PastingDescription => Strings.PasteInstanceTranslationRule;

        /// <summary>
        /// Получает версию схемы IFC.
        /// </summary>
        public IfcVersion SchemaVersion => this._parent.SchemaVersion;

        /// <summary>
        /// Получает иконку узла дерева.
        /// </summary>
        public override System.Drawing.Bitmap Icon => Eldeza.ClientUI.CommonControls.Resources.Images.Square;

        /// <summary>
        /// Проверяет, используется ли указанное свойство IFC в строках перевода свойств-"братьев".
        /// </summary>
        /// <param name="owner">
        /// Строка перевода свойства, для которой производится проверка.
        /// </param>
        /// <returns>
        /// true, если свойство IFC используется более чем в одной строке перевода свойств,
        /// false в противном случае.
        /// </returns>
        internal bool IsIfcPropertyUsedBySibling(IfcMappingProfilePropertyTranslationRuleTreeItem owner)
        {
            Guard.ThrowIf.Argument.IsNull(owner, nameof(owner));

            // A count of 1 is the owner's own usage, so only counts of 2 or more mean a sibling
            // uses the same property. A disabled owner that shares a property with one enabled
            // rule still sees a count of 1 and is not flagged.
            return this._ifcPropertyUsageCounter.GetUsageCount(GetInfo(owner)) > 1;
        }

        /// <summary>
        /// Проверяет строки перевода свойств на ошибки.
        /// </summary>
        internal void CheckPropertyTranslationRulesForErrors()
        {
            // The counter is rebuilt from scratch on each check; without clearing it, counts from
            // earlier runs would pile up and every property would soon look duplicated.
            this._ifcPropertyUsageCounter.Clear();

            // Считаем использование свойств IFC включёнными строками перевода свойств в первом проходе.
            ForEachPropertyRule(propertyRule =>
            {
                // Only enabled rules are counted, so a disabled rule never makes another rule's
                // IFC property look duplicated.
                if (propertyRule.IsMappingEnabled)
                {
                    // Two rules count as one property when both the IFC property name and its
                    // category match; the same name under different categories gives separate
                    // counts.
                    this._ifcPropertyUsageCounter.AddUsage(GetInfo(propertyRule));
                }
            });

            // Проверяем строки перевода свойств в  втором проходе на основании состояния счетчика использования,
            // полученного в первом проходе.
            ForEachPropertyRule(propertyRule => propertyRule.CheckForOwnErrors());
        }

        /// <summary>
        /// Выполняет указанное действие для всех строк перевода свойств.
        /// </summary>
        /// <param name="action">
        /// Действие, которое необходимо выполнить для каждой строки перевода свойства.
        /// </param>
        private void ForEachPropertyRule(Action<IfcMappingProfilePropertyTranslationRuleTreeItem> action)
        {
            // Both levels are walked over read-only snapshots of Items, so the action runs against
            // a fixed list even if a rule's error check raises events.
            foreach (var familyRule in this.Items.ToReadOnly())
            {
                foreach (var propertyRule in familyRule.Items.ToReadOnly())
                {
                    // Property rules from every family rule under this item are visited, so
                    // duplicates are detected across families as well as within one.
                    action(propertyRule);
                }
            }
        }

        /// <summary>
        /// This reads IfcPropertyCategory.Value, so a rule whose category is null throws here and
        /// stops both passes of the check.
        /// </summary>
        private static IfcPropertyInfo GetInfo(IfcMappingProfilePropertyTranslationRuleTreeItem propertyRule) =>
            new IfcPropertyInfo(new IfcPropertySetInfo(propertyRule.IfcPropertyName), propertyRule.IfcPropertyCategory.Value);

        /// <summary>
        /// Класс, занимающийся подсчётом использования свойств IFC.
        /// </summary>
        private sealed class IfcPropertyUsageCounter
        {
            /// <summary>
            /// Получает степень использования указанного свойства IFC.
            /// </summary>
            /// <param name="property">
            /// Свойство IFC, степень использования которого необходимо определить.
            /// </param>
            /// <returns>
            /// Степень использования указанного свойства IFC.
            /// </returns>
            public int GetUsageCount(IfcPropertyInfo property) => this._usageCounts.GetValueOrDefault(property, 0);

            /// <summary>
            /// Очищает все сведения об использовании свойств IFC.
            /// </summary>
            public void Clear()
            {
                this._usageCounts.Clear();
            }

            /// <summary>
            /// Увеличивает счётчик использования указанного свойства IFC на 1.
            /// </summary>
            /// <param name="property">
            /// Свойство IFC, для которого необходимо увеличить счёт использования.
            /// </param>
            public void AddUsage(IfcPropertyInfo property)
            {
                // A property seen for the first time starts at 0 and becomes 1; three enabled
                // rules with the same name and category end at 3.
                this._usageCounts[property] = this._usageCounts.GetValueOrDefault(property, 0) + 1;
            }

            /// <summary>
            /// Величины использования для каждого свойства IFC.
            /// </summary>
            private readonly Dictionary<IfcPropertyInfo, int> _usageCounts = new();
        }
    }
}
