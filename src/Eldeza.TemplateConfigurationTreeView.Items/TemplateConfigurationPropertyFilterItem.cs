/*
 * Builds a property filter node that sits under a family filter and pairs a property with a typed
 * filter expression. The expression is wrapped in PropertyFilterData, and every assignment to that
 * property rebuilds the caption. The caption is built from the property name plus whatever display
 * string the converter produces. Visibility follows the parent family filter's condition, and the
 * icon marks properties that reference another object type. The non-generic base only fixes the
 * child node type and checks its arguments.
 */
using Eldeza.CommonValueObjects.Editors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.TemplateConfigurationTreeView.Items.Resources;
using Eldeza.Windows.Input;
using Strings = Eldeza.ModelsRepository.BasicData.Resources.Strings;
using TreeViewItem = Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.TemplateConfigurationTreeView.Items
{
    /// <summary>
    /// TExpression is the expression type carried by PropertyFilterData and accepted by the
    /// converter passed to the constructor.
    /// </summary>
    public abstract class
        TemplateConfigurationPropertyFilterItem<TChild, TExpression> :
            TemplateConfigurationPropertyFilterItem,
            ITemplateConfigurationTreeViewPropertyFilterItem
        where TChild : TreeViewItem.FilteringTreeViewItemNode
        where TExpression : IFilterExpression
    {
        private readonly string _propertyName;
        /// <summary>
        /// The converter is held through the non-generic interface, but the constructor accepts
        /// only a converter typed for TExpression.
        /// </summary>
        private readonly IPropertyFilterExpressionConverter _filterExpressionConverter;
        private PropertyFilterData<TExpression> _propertyFilterData;
        private readonly TemplateConfigurationFamilyFilterItem _parent;
        private readonly IPropertyData _propertyData;

        protected TemplateConfigurationPropertyFilterItem(IPropertyData propertyData,
            IPropertyFilterExpressionConverter<TExpression> filterExpressionConverter,
            TemplateConfigurationFamilyFilterItem parent,
            TExpression expression) :
            base(propertyData.Name, parent)
        {
            Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));
            Guard.ThrowIf.Argument.IsNull(propertyData, nameof(propertyData));
            Guard.ThrowIf.Argument.IsNull(filterExpressionConverter, nameof(filterExpressionConverter));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));

            _propertyData = propertyData;
            _parent = parent;
            // The name is cached once, so the caption always uses the name taken at construction.
            _propertyName = propertyData.Name;
            // The converter must be assigned before the PropertyFilterData assignment below,
            // because that setter's UpdateName calls the converter.
            _filterExpressionConverter = filterExpressionConverter;
            // This runs the setter, so the caption is built at once from the initial expression
            // and the property-changed event is raised.
            PropertyFilterData =
                new PropertyFilterData<TExpression>(expression, this, propertyData);
            // PropertyId is copied from the property data after the caption is built, and
            // UpdateName does not read it.
            PropertyId = propertyData.Id;
        }

        [NameFromResourceInPropertyPage(nameof(Strings.FinalCondition), typeof(Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Strings.ImposedCondition), typeof(Strings))]
        [ClarificationFromResourceInPropertyPage(nameof(Strings.FinalConditionDescription), typeof(Strings))]
        public PropertyFilterData<TExpression> PropertyFilterData
        {
            get => _propertyFilterData;

            set
            {
                // Null is rejected because UpdateName passes this value straight to the converter.
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));

                _propertyFilterData = value;
                OnPropertyChanged(nameof(PropertyFilterData));
                UpdateName();
            }
        }

        public DataValueFieldId PropertyId { get; }

        /// <summary>
        /// A property counts as linked when its data names a referenced object type.
        /// </summary>
        public bool IsLinkedObjectProperty => _propertyData.ReferencedObjectType is not null;

        /// <summary>
        /// The icon is computed on each read, so it follows the property data without being stored.
        /// </summary>
        public override System.Drawing.Bitmap Icon =>
            IsLinkedObjectProperty ?
                Images.LinkSmall :
                Images.Circle;

        /// <summary>
        /// Property conditions apply only while the owning family filter requires a family
        /// location. For other conditions they are hidden but still kept.
        /// </summary>
        public override bool IsVisible => _parent.Condition == FilterByFamilyCondition.Contains;

        /// <summary>
        /// This item always holds property data, so the result is always true.
        /// </summary>
        public bool TryGetPropertyData(out IPropertyData propertyData)
        {
            // This returns the same property data instance that was passed to the constructor.
            propertyData = _propertyData;

            return true;
        }

        private void UpdateName()
        {
            TextFormatter.FormattedTextBuilder builder = TextFormatter.CreateBuilder();

            builder.AppendText(_propertyName);

            // The converter is asked for a display string. A null, non-string or empty result
            // leaves the property name alone in the caption.
            string stringValue =
                _filterExpressionConverter.Convert(PropertyFilterData,
                    typeof(string),
                    null,
                    System.Globalization.CultureInfo.CurrentCulture) as string;

            if (!string.IsNullOrEmpty(stringValue))
            {
                // Five spaces separate the property name from the italic condition text, matching
                // the gap used in the family and instance captions.
                builder.AppendItalic("     " + stringValue);
            }

            Name = builder.Build();
        }
    }

    public abstract class
        TemplateConfigurationPropertyFilterItem :
        TemplateConfigurationTreeViewItemBase<TreeViewItem.FilteringTreeViewItemNode>
    {
        /// <summary>
        /// The non-generic base lets a family filter hold property filters of any expression type
        /// as children.
        /// </summary>
        protected TemplateConfigurationPropertyFilterItem(string name, ITemplateConfigurationTreeViewItem parent) :
            base(name, parent)
        {
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        }
    }
}
