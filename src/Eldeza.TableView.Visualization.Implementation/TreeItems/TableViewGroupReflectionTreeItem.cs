/*
 * Holds the output settings of one table-view group as property-page values and judges whether
 * they still match the defaults. Each setter stores its value and raises a change notification
 * under the property's name. When the counter setting method changes,
 * CheckChangedPropertyForErrors runs CheckForOwnErrors, which asks the injected validator and
 * keeps any message in OwnError. IsDefault compares every setting with its default value and also
 * asks each per-column child item. The owning group builds this item with a sort-order object that
 * the group owns and adds it as its first child.
 */
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.TableView.Visualization.Implementation.Resources;
using System.Drawing;
using System.Linq;
using BasicData = Eldeza.ModelsRepository.BasicData;
using Strings = Eldeza.ModelsRepository.BasicData.Resources.Strings;

namespace Eldeza.TableView.Visualization.Implementation.TreeItems;

/// <summary>
/// Output-settings node of a group: counter start, grouping, column sorting and empty separator
/// rows, plus per-column child items.
/// </summary>
internal sealed class TableViewGroupReflectionTreeItem : TemplateConfigurationTreeViewItemBase<TableViewColumnReflectionTreeItem>, ITableViewGroupReflectionTreeItem
{
    /// <summary>
    /// Kept for the whole lifetime of the item and used only by CheckForOwnErrors.
    /// </summary>
    private readonly IConcurrentTreeItemValidator _validator;
    /// <summary>
    /// The constructor guard and the setter both reject null, so IsDefault can read
    /// ColumnsSortingOrder without a null check.
    /// </summary>
    private ColumnsSortingOrderOfTreeItem _columnsSortingOrderOfTreeItem;
    private InitialValueSettingMethod _initialValueSettingMethod;
    /// <summary>
    /// These fields start at their language defaults, so GroupUp is false and the counter is 0. A
    /// newly built item therefore fails IsDefault until GroupUp is set to true and the counter to
    /// 1.
    /// </summary>
    private int _initialCounterValue;
    private bool _groupUp;
    private uint _numberOfEmptyRowsBeforeSubGroups;
    private uint _numberOfEmptyRowsAfterSubGroups;

    /// <summary>
    /// The parent is passed to the base constructor before the guards run. The guards check
    /// validator, sort order and parent in that order.
    /// </summary>
    public TableViewGroupReflectionTreeItem(TableViewGroupTreeItemBase parent, IConcurrentTreeItemValidator validator, ColumnsSortingOrderOfTreeItem columnsSortingOrderOfTreeItem, bool allowSpecifyInitialCounterSettingMethod)
        : base(Resources.Strings.OutputData, parent)
    {
        Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
        Guard.ThrowIf.Argument.IsNull(columnsSortingOrderOfTreeItem, nameof(columnsSortingOrderOfTreeItem));
        Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));

        Parent = parent;
        _columnsSortingOrderOfTreeItem = columnsSortingOrderOfTreeItem;
        // Only considerable groups may pick the counter setting method; for content-control groups
        // the option stays hidden in the property page.
        InitialValueSettingMethodVisibility = allowSpecifyInitialCounterSettingMethod;
        _validator = validator;
    }

    /// <summary>
    /// Typed as the concrete group base, not the interface-level parent, so code in this assembly
    /// can reach the group's filters and reflection item.
    /// </summary>
    internal TableViewGroupTreeItemBase Parent { get; }

    [NameFromResourceInPropertyPage(nameof(Strings.InitialValueSettingMethod), typeof(BasicData.Resources.Strings))]
    [CategoryFromResourceInPropertyPage(nameof(Strings.Counter), typeof(BasicData.Resources.Strings))]
    [ClarificationFromResourceInPropertyPage(nameof(Strings.InitialValueSettingMethodDescription), typeof(BasicData.Resources.Strings))]
    [VisibilityFromItemPropertyInPropertyPage(nameof(InitialValueSettingMethodVisibility))]
    public InitialValueSettingMethod InitialValueSettingMethod
    {
        get
        {
            return _initialValueSettingMethod;
        }
        set
        {
            _initialValueSettingMethod = value;
            // Raised after the field is stored, so anything reacting to the notification reads the
            // new value. Listeners can also see this name in CheckChangedPropertyForErrors.
            OnPropertyChanged(nameof(InitialValueSettingMethod));
        }
    }

    /// <summary>
    /// Getter-only, so it is fixed at construction and the method's visibility cannot change later.
    /// </summary>
    public bool InitialValueSettingMethodVisibility { get; }

    [NameFromResourceInPropertyPage(nameof(Strings.InitialCounterValue), typeof(BasicData.Resources.Strings))]
    [CategoryFromResourceInPropertyPage(nameof(Strings.Counter), typeof(BasicData.Resources.Strings))]
    [ClarificationFromResourceInPropertyPage(nameof(Strings.InitialCounterValueDescription), typeof(BasicData.Resources.Strings))]
    [VisibilityFromItemPropertyInPropertyPage(nameof(InitialCounterValueVisibility))]
    public int InitialCounterValue
    {
        get
        {
            return _initialCounterValue;
        }
        set
        {
            _initialCounterValue = value;
            OnPropertyChanged(nameof(InitialCounterValue));
        }
    }

    /// <summary>
    /// The initial counter value is only meaningful when each group numbers its own column, so it
    /// is shown only for that method.
    /// </summary>
    public bool InitialCounterValueVisibility
    {
        get
        {
            // This is derived on every read. With StartOver it returns true; with any other method
            // it returns false and the counter field is hidden.
            return InitialValueSettingMethod == InitialValueSettingMethod.StartOver;
        }
    }

    [NameFromResourceInPropertyPage(nameof(Strings.GroupUp), typeof(BasicData.Resources.Strings))]
    [CategoryFromResourceInPropertyPage(nameof(Strings.Grouping), typeof(BasicData.Resources.Strings))]
    [ClarificationFromResourceInPropertyPage(nameof(Strings.GroupUpDescription), typeof(BasicData.Resources.Strings))]
    public bool GroupUp
    {
        get
        {
            return _groupUp;
        }
        set
        {
            _groupUp = value;
            OnPropertyChanged(nameof(GroupUp));
        }
    }

    [NameFromResourceInPropertyPage(nameof(Strings.ColumnsSortingOrder), typeof(BasicData.Resources.Strings))]
    [CategoryFromResourceInPropertyPage(nameof(Strings.Sorting), typeof(BasicData.Resources.Strings))]
    [ClarificationFromResourceInPropertyPage(nameof(Strings.ColumnsSortingOrderDescription), typeof(BasicData.Resources.Strings))]
    public ColumnsSortingOrderOfTreeItem ColumnsSortingOrderOfTreeItem
    {
        get
        {
            return _columnsSortingOrderOfTreeItem;
        }
        set
        {
            // Rejecting null here keeps the same rule the constructor guard enforces.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            _columnsSortingOrderOfTreeItem = value;
            OnPropertyChanged(nameof(ColumnsSortingOrderOfTreeItem));
        }
    }

    [NameFromResourceInPropertyPage(nameof(Strings.NumberOfEmptyRowsBeforeSubGroups), typeof(BasicData.Resources.Strings))]
    [CategoryFromResourceInPropertyPage(nameof(Strings.SeparatorsBetweenGroups), typeof(BasicData.Resources.Strings))]
    [ClarificationFromResourceInPropertyPage(nameof(Strings.NumberOfEmptyRowsBeforeSubGroupsDescription), typeof(BasicData.Resources.Strings))]
    public uint NumberOfEmptyRowsBeforeSubGroups
    {
        get
        {
            return _numberOfEmptyRowsBeforeSubGroups;
        }
        set
        {
            _numberOfEmptyRowsBeforeSubGroups = value;
            OnPropertyChanged(nameof(NumberOfEmptyRowsBeforeSubGroups));
        }
    }

    [NameFromResourceInPropertyPage(nameof(Strings.NumberOfEmptyRowsAfterSubGroups), typeof(BasicData.Resources.Strings))]
    [CategoryFromResourceInPropertyPage(nameof(Strings.SeparatorsBetweenGroups), typeof(BasicData.Resources.Strings))]
    [ClarificationFromResourceInPropertyPage(nameof(Strings.NumberOfEmptyRowsAfterSubGroupsDescription), typeof(BasicData.Resources.Strings))]
    public uint NumberOfEmptyRowsAfterSubGroups
    {
        get
        {
            return _numberOfEmptyRowsAfterSubGroups;
        }
        set
        {
            _numberOfEmptyRowsAfterSubGroups = value;
            OnPropertyChanged(nameof(NumberOfEmptyRowsAfterSubGroups));
        }
    }

    public override Bitmap Icon
    {
        get
        {
            // Always the same image, whatever the settings.
            return Images.Square;
        }
    }

    /// <summary>
    /// Only a change of the counter setting method triggers validation; other property edits are
    /// not rechecked here.
    /// </summary>
    protected override void CheckChangedPropertyForErrors(string changedPropertyName)
    {
        Guard.ThrowIf.Argument.IsNull(changedPropertyName, nameof(changedPropertyName));

        // The name is compared with nameof, so renaming the property keeps this check in step.
        // Edits to the counter value, grouping or separator rows fall through and trigger no
        // validation.
        if (changedPropertyName == nameof(InitialValueSettingMethod))
        {
            CheckForOwnErrors();
        }
    }

    // default = устаовлено по умолчанию
    public bool IsDefault()
    {
        // The item is default only when every condition holds: GroupUp true, StartOver, counter 1,
        // zero separator rows before and after, an empty sort order, and every column child
        // default. All returns true when there are no column children, so the children never block
        // the result then. Changing any one value, for example the counter to 2, makes the result
        // false.
        return GroupUp &&
            InitialValueSettingMethod == InitialValueSettingMethod.StartOver &&
            InitialCounterValue == 1 &&
            NumberOfEmptyRowsBeforeSubGroups == 0 &&
            NumberOfEmptyRowsAfterSubGroups == 0 &&
            ColumnsSortingOrderOfTreeItem.ColumnsSortingOrder.IsEmpty &&
            Items.All(c => c.IsDefault());
    }

    /// <summary>
    /// When the validator reports no errors, its out value is not used, and OwnError is set to
    /// null.
    /// </summary>
    public override void CheckForOwnErrors()
    {
        // Clears the error when the validator reports none, so a fixed setting removes the earlier
        // message.
        OwnError = _validator.DoesGroupReflectionHaveErrors(this, out string? error) ? error : null;
    }
}
