/*
 * Models one class translation rule in the IFC mapping profile tree: a named rule that picks an
 * IFC object class from a fixed set of entries and reports its own validation error. The
 * constructor turns the offered classes into selectable entries and exposes them to the property
 * page as range values. Choosing a class makes the enclosing profile version run its availability
 * update. The changed-property check then re-validates every checkable child of the same parent.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Eldeza.CommonValueObjects;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.WPF.Controls;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems
{
    internal sealed partial class IfcMappingProfileClassTranslationRuleTreeItem : TemplateConfigurationTreeViewItemBase<FilteringTreeViewItemNode>, IIfcMappingProfileClassTranslationRuleTreeItem, IIfcMappingProfileMovableTreeItem, ITemplateConfigurationTreeViewMovableItem, ITemplateConfigurationTreeViewItem, IFilteringTreeViewItemNode<FilteringTreeViewItemNode>, ITreeListBoxItem, INotifyPropertyChanged, IErrorProvider, IHasErrorProvider, ICheckableForErrorsTemplateConfigurationTreeViewItem, IIfcMappingProfileTreeItem, IIfcMappingProfileCopyableTreeItem, ICopyableTemplateConfigurationTreeViewItem, IIfcMappingProfilePastingTargetTreeItem
    {
        private readonly IConcurrentIfcMappingProfileTreeItemValidator _validator;
        private readonly IConcurrentIfcObjectClassUsageProvider _objectClassUsageProvider;
        /// <summary>
        /// Entries keyed by IFC object class, built once in the constructor from the classes passed
        /// in and never replaced afterwards.
        /// </summary>
        private readonly ConstantDictionary<IfcObjectClass, IfcClassEntry> _availableIfcClassEntries;
        private readonly IIfcMappingProfileVersionTreeItem _parent;
        private IfcClassEntry _ifcObjectClass;
        private string _classTranslationRuleName;

        public IfcMappingProfileClassTranslationRuleTreeItem(IfcMappingClassTranslationRuleId? id, string name, IIfcMappingProfileVersionTreeItem parent, ConstantDictionary<IfcObjectClass, IfcClassInfo> availableIfcClasses, IConcurrentIfcMappingProfileTreeItemValidator validator, IConcurrentIfcObjectClassUsageProvider objectClassUsageProvider)
            : base(name, parent)
        {
            // These guards run only after base(name, parent) has already received its arguments,
            // so a null name or parent reaches the base constructor first.
            Guard.ThrowIf.Argument.IsNull(objectClassUsageProvider, nameof(objectClassUsageProvider));
            Guard.ThrowIf.Argument.IsStructNotInitialized(availableIfcClasses.IsValid, nameof(availableIfcClasses));
            Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            _validator = validator;
            _objectClassUsageProvider = objectClassUsageProvider;
            Id = id;
            _classTranslationRuleName = name;
            _parent = parent;
            _availableIfcClassEntries = CreateIfcClassEntries(availableIfcClasses);
            // The rule starts with no class chosen; a real entry arrives only through the
            // IfcObjectClass setter.
            _ifcObjectClass = IfcClassEntry.Empty;
            // Built from _availableIfcClassEntries, so that dictionary must be filled before this
            // line.
            AvailableIfcClasses = ToRangeValues(_availableIfcClassEntries);
            UpdateIfcClassEntriesAvailability();
        }

        public IfcMappingClassTranslationRuleId? Id { get; }

        public ITemplateConfigurationTreeViewItem Parent => _parent;

        public IfcVersion SchemaVersion => _parent.SchemaVersion;

        public string CopyingDescription => Strings.CopyClassTranslationRule;

        public string PastingDescription => Strings.PasteClassTranslationRule;

        [NameFromResourceInPropertyPage("GroupOfElementsName", typeof(Strings))]
        [CategoryFromResourceInPropertyPage("Name", typeof(Strings))]
        public string ClassTranslationRuleName
        {
            get => _classTranslationRuleName;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                _classTranslationRuleName = value;
                OnPropertyChanged(nameof(ClassTranslationRuleName));
                // The display Name is rebuilt from the new text after the change notification, so
                // the tree label follows the property-page value.
                Name = new FormattedText(_classTranslationRuleName);
            }
        }

        public RangeValues AvailableIfcClasses { get; }

        [NameFromResourceInPropertyPage("IfcObjectClass", typeof(Strings))]
        [CategoryFromResourceInPropertyPage("IFC", typeof(Strings))]
        [RangeValuesFromItemPropertyInPropertyPage("AvailableIfcClasses")]
        public IfcClassEntry IfcObjectClass
        {
            get => _ifcObjectClass;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                _ifcObjectClass = value;
                // The parent is looked up as the concrete IfcMappingProfileVersionTreeItem, so a
                // parent of any other type does not satisfy this lookup. The availability update
                // runs before the change notification, so listeners are notified only after it.
                GetParentOrThrow<IfcMappingProfileVersionTreeItem>().UpdateIfcClassEntriesAvailability();
                OnPropertyChanged(nameof(IfcObjectClass));
            }
        }

        public override void CheckForOwnErrors()
        {
            // The validator reports through its return value and out parameter. OwnError takes the
            // error only when one is reported and is reset to null otherwise, so a corrected rule
            // loses its old error.
            OwnError = _validator.DoesTreeItemHaveErrors(this, out var error) ? error : null;
        }

        protected override void CheckChangedPropertyForErrors(string changedPropertyName)
        {
            Guard.ThrowIf.Argument.IsNull(changedPropertyName, nameof(changedPropertyName));
            // Only a class change starts the sibling pass; a rename or any other property change
            // returns here.
            if (changedPropertyName != nameof(IfcObjectClass))
            {
                return;
            }

            // Parent is cast to the filtering node interface to reach its Children. That list
            // includes this item as well, so this item is re-checked along with every checkable
            // sibling, and OfType skips children that cannot be checked.
            var siblings = ((IFilteringTreeViewItemNode<FilteringTreeViewItemNode>)Parent).Children;
            foreach (var sibling in siblings.OfType<ICheckableForErrorsTemplateConfigurationTreeViewItem>())
            {
                sibling.CheckForOwnErrors();
            }
        }

        private static RangeValues ToRangeValues(ConstantDictionary<IfcObjectClass, IfcClassEntry> availableEntries)
        {
            return new RangeValues(new List<object>(availableEntries.Values), false);
        }

        private static ConstantDictionary<IfcObjectClass, IfcClassEntry> CreateIfcClassEntries(ConstantDictionary<IfcObjectClass, IfcClassInfo> source)
        {
            // Starts with capacity zero and adds one entry per source pair under the same key. The
            // source is already a dictionary, so no key repeats, and an empty source yields an
            // empty result.
            var builder = ConstantDictionary.CreateBuilder<IfcObjectClass, IfcClassEntry>(0);
            foreach (KeyValuePair<IfcObjectClass, IfcClassInfo> pair in source)
            {
                builder.Add(pair.Key, new IfcClassEntry(pair.Key, pair.Value));
            }

            return builder.MoveToConstant();
        }
    }
}
