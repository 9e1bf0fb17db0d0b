/*
 * Builds an instance filter node that groups family filters and shows them in its caption. The
 * caption is the filter name followed by each child's family name and location path. It is rebuilt
 * when FilterName changes, when Items.Count changes, and when a child family filter refreshes its
 * own caption and then calls UpdateName here. SelectFamiliesByCondition returns the facade ids of
 * the children whose condition matches. The generic subclass only adds a typed view of the
 * children.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Eldeza.FamiliesExplorer;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.TemplateConfigurationTreeView.Items.Resources;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Strings = Eldeza.ModelsRepository.BasicData.Resources.Strings;

namespace Eldeza.TemplateConfigurationTreeView.Items
{
    /// <summary>
    /// TChild fixes which family filter type callers expect to find under this node.
    /// </summary>
    public abstract class TemplateConfigurationInstanceFilterItem<TChild> :
        TemplateConfigurationInstanceFilterItem
        where TChild : TemplateConfigurationFamilyFilterItem
    {
        protected TemplateConfigurationInstanceFilterItem(string filterName,
            FamilyId? id,
            ITemplateConfigurationTreeViewItem parent) :
            base(filterName, id, parent)
        {
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
            Guard.ThrowIf.Argument.IsNull(filterName, nameof(filterName));
        }

        /// <summary>
        /// The cast is lazy and throws InvalidCastException during enumeration if any child is not
        /// a TChild.
        /// </summary>
        public IEnumerable<TChild> TypedChildren => Items.Cast<TChild>();
    }

    public abstract class TemplateConfigurationInstanceFilterItem :
        TemplateConfigurationTreeViewItemBase<TemplateConfigurationFamilyFilterItem>,
        ITemplateConfigurationTreeViewFilterItem
    {
        /// <summary>
        /// The raw name is kept apart from the base Name, because Name holds the formatted caption
        /// built from it.
        /// </summary>
        private string _filterName;

        protected TemplateConfigurationInstanceFilterItem(string filterName,
            FamilyId? id,
            ITemplateConfigurationTreeViewItem parent) :
            base(filterName, parent)
        {
            Guard.ThrowIf.Argument.IsNull(filterName, nameof(filterName));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));

            // This is assigned before the handler is attached and before any caption rebuild,
            // because UpdateName reads FilterName.
            _filterName = filterName;
            Id = id;
            // Adding or removing a family filter only raises a change of Items.Count, so the
            // caption is rebuilt on that notification to keep the family list current.
            PropertyChanged += (_, args) =>
            {
                // nameof(Items.Count) evaluates to "Count", so a change notification for any
                // property named Count on this item rebuilds the caption.
                if (string.Equals(args.PropertyName, nameof(Items.Count)))
                {
                    UpdateName();
                }
            };
        }

        [NameFromResourceInPropertyPage(nameof(Strings.FilterName), typeof(Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Strings.Name), typeof(Strings))]
        [ClarificationFromItemPropertyInPropertyPage(nameof(FilterNameClarification))]
        public string FilterName
        {
            get => _filterName;

            set
            {
                // Null is rejected because the caption always starts with this name.
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));

                _filterName = value;
                OnPropertyChanged(nameof(FilterName));
                UpdateName();
            }
        }

        /// <summary>
        /// The id is stored exactly as passed, so it may be null.
        /// </summary>
        public FamilyId? Id { get; }

        public abstract string FilterNameClarification { get; }

        /// <summary>
        /// The icon is fixed and does not depend on the children, unlike a family filter's icon,
        /// which switches with its condition.
        /// </summary>
        public override System.Drawing.Bitmap Icon => Images.FilterItem;

        /// <summary>
        /// Example caption: "Name     A&lt;path&gt;; B&lt;path&gt;", with the family part in
        /// italics. With no children only the filter name is shown.
        /// </summary>
        public void UpdateName()
        {
            TextFormatter.FormattedTextBuilder builder = TextFormatter.CreateBuilder();

            builder.AppendText(FilterName);

            if (Items.Count > 0)
            {
                var substring = new StringBuilder();
                // Five spaces separate the name from the italic family list, the same gap the
                // family filters use in their own captions.
                substring.Append("     ");

                for (var i = 0; i < Items.Count; i++)
                {
                    // The separator goes before every item except the first, so three children
                    // produce "A…; B…; C…".
                    if (i != 0)
                    {
                        substring.Append("; ");
                    }

                    // Items is read live, so Count is checked again on each pass through the loop.
                    TemplateConfigurationFamilyFilterItem item = Items[i];

                    substring.Append(FamilyDisplayNames.Get(item.FacadeData));

                    switch (item.Condition)
                    {
                        case FilterByFamilyCondition.Contains:
                            // A null path is not replaced here, but StringBuilder.Append with a
                            // null string appends nothing, so the result matches the family
                            // filter's own caption.
                            substring.Append(PropertySubstringFormatter.GetPathStringRepresentation(
                                item.FamilyLocation,
                                item.FamilyLocationLevel));
                            break;

                        case FilterByFamilyCondition.NotContains:
                            substring.Append(PropertySubstringFormatter.GetPathStringRepresentation(
                                item.AbsenceFamilyLocation));
                            break;

                        // Only the two location conditions can be listed, so any other condition
                        // on a child throws here while the caption is built.
                        default:
                            throw new System.ArgumentOutOfRangeException(nameof(item.Condition), item.Condition, null);
                    }
                }

                builder.AppendItalic(substring.ToString());
            }

            Name = builder.Build();
        }

        /// <summary>
        /// The filter is lazy, so it sees the items as they are when enumeration starts, and every
        /// match is yielded, duplicates included.
        /// </summary>
        public IEnumerable<FamilyFacadeId> SelectFamiliesByCondition(FilterByFamilyCondition condition)
        {
            // The cast assumes every child is a family filter, and the loop walks a read-only view
            // of Items.
            foreach (TemplateConfigurationFamilyFilterItem item in Items.ToReadOnly())
            {
                if (item.Condition == condition)
                {
                    // The result is the facade id from FacadeData, not the filter's own nullable
                    // Id.
                    yield return item.FacadeData.FacadeId;
                }
            }
        }
    }
}
