/*
 * Builds the tree items of a table view: columns, groups, content-control groups, filters, family
 * and property filters, and column reflections. Each item gets a fresh random id and defaults for
 * any value the caller leaves out. One factory serves a project lifetime scope, so every item it
 * creates shares the validators and converters it holds. Creating a column raises ColumnAdded once
 * the item is fully set up. Each reflection item is wired to a static handler that keeps its
 * parent group's column sorting order in step with the item's SortingType.
 */
using System.ComponentModel;
using System.Drawing;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.CommonValueObjects.Editors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.DataProvider;
using Eldeza.TableView.Visualization.Implementation.Resources;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Guard;

namespace Eldeza.TableView.Visualization.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableViewItemsFactory : IConcurrentTableViewItemsFactory
{
    /// <summary>
    /// Passed to columns, groups and reflection items; family filters get the template validator
    /// below instead.
    /// </summary>
    private readonly IConcurrentTreeItemValidator _validator;
    private readonly IConcurrentTemplateConfigurationTreeItemValidator _templateTreeItemValidator;
    /// <summary>
    /// Used only by reflection items, together with their mask and post-summation mask.
    /// </summary>
    private readonly ITableViewReflectionMaskConverter _maskConverter;
    private readonly IPropertyFilterExpressionConverter<TableViewPropertyFilterExpression> _expressionConverter;

    /// <param name="validator">Валидатор.</param>
    /// <param name="templateTreeItemValidator">Валидатор образца.</param>
    /// <param name="maskConverter">Конвертер маски табличного представления.</param>
    /// <param name="expressionConverter">Конвертер выражения фильтра свойств.</param>
    public ConcurrentTableViewItemsFactory(
        IConcurrentTreeItemValidator validator,
        IConcurrentTemplateConfigurationTreeItemValidator templateTreeItemValidator,
        ITableViewReflectionMaskConverter maskConverter,
        IPropertyFilterExpressionConverter<TableViewPropertyFilterExpression> expressionConverter)
    {
        ThrowIf.Argument.IsNull(templateTreeItemValidator);
        ThrowIf.Argument.IsNull(expressionConverter);
        ThrowIf.Argument.IsNull(maskConverter);
        ThrowIf.Argument.IsNull(validator);

        _validator = validator;
        _maskConverter = maskConverter;
        _expressionConverter = expressionConverter;
        _templateTreeItemValidator = templateTreeItemValidator;
    }

    /// <summary>
    ///     Происходит при добавлении новой колонки.
    /// </summary>
    public event ColumnItemAddedEventHandler ColumnAdded;

    /// <inheritdoc/>
    public TableViewColumnTreeItem CreateColumnItem(
        TableShapeTreeItem parent,
        string name = null,
        InstanceId? id = null,
        PositiveScalar? width = null,
        ColumnDisplayMode displayMode = ColumnDisplayMode.DisplayInTableViewAndDocument)
    {
        ThrowIf.Argument.IsNull(parent);

        // Width and DisplayMode are set in the initializer, before the event fires, so subscribers
        // see the final values; a missing width becomes 100 through CreateOrThrow.
        TableViewColumnTreeItem treeItem = new(_validator, name ?? GetDefaultColumnName(parent),
            id ?? GetNewId(), parent) {
            Width = width ?? ValueObjectsAccess.PositiveScalar.CreateOrThrow(100),
            DisplayMode = displayMode
        };

        // Only column creation raises ColumnAdded; none of the other Create methods notify anyone.
        OnColumnAdded(treeItem);

        return treeItem;
    }

    /// <inheritdoc/>
    public TableViewConsiderableGroupTreeItem CreateGroupItem(
        ITableViewTreeItem parent,
        string name = null,
        InstanceId? id = null,
        bool groupUp = true,
        InitialValueSettingMethod initialValueSettingMethod = default,
        int initialCounterValue = 1,
        uint numberOfEmptyRowsBeforeSubGroups = 0,
        uint numberOfEmptyRowsAfterSubGroups = 0,
        ConstantList<InstanceId>? columnsOrder = null)
    {
        ThrowIf.Argument.IsNull(parent);

        // The nested ReflectionItem initializer sets properties on the reflection item the
        // constructor already made rather than replacing it. A missing columnsOrder becomes an
        // empty list, never null.
        return new TableViewConsiderableGroupTreeItem(_validator, name ?? Strings.NewGroup, id ?? GetNewId(), parent,
            columnsOrder ?? ConstantList<InstanceId>.Empty)
        {
            ReflectionItem =
            {
                GroupUp = groupUp,
                InitialValueSettingMethod = initialValueSettingMethod,
                InitialCounterValue = initialCounterValue,
                NumberOfEmptyRowsBeforeSubGroups = numberOfEmptyRowsBeforeSubGroups,
                NumberOfEmptyRowsAfterSubGroups = numberOfEmptyRowsAfterSubGroups
            }
        };
    }

    /// <inheritdoc/>
    public TableViewContentControlGroupTreeItem CreateContentControlGroupItem(
        TableStructureTreeItem parent,
        InstanceId? id = null,
        bool groupUp = true,
        InitialValueSettingMethod initialValueSettingMethod = default,
        int initialCounterValue = 1,
        uint numberOfEmptyRowsBeforeSubGroups = 0,
        uint numberOfEmptyRowsAfterSubGroups = 0,
        ConstantList<InstanceId>? columnsOrder = null)
    {
        ThrowIf.Argument.IsNull(parent);

        // This group takes no name argument; its name is always the repository's
        // TableViewContentControlGroup resource string.
        return new TableViewContentControlGroupTreeItem(_validator,
            Eldeza.ModelsRepository.BasicData.Resources.Strings.TableViewContentControlGroup, id ?? GetNewId(), parent,
            columnsOrder ?? ConstantList<InstanceId>.Empty)
        {
            ReflectionItem =
            {
                GroupUp = groupUp,
                InitialValueSettingMethod = initialValueSettingMethod,
                InitialCounterValue = initialCounterValue,
                NumberOfEmptyRowsBeforeSubGroups = numberOfEmptyRowsBeforeSubGroups,
                NumberOfEmptyRowsAfterSubGroups = numberOfEmptyRowsAfterSubGroups
            }
        };
    }

    /// <inheritdoc/>
    public TableViewFilterTreeItem CreateFilterItem(
        ITableViewTreeItem parent,
        InstanceId? id = null,
        string name = null)
    {
        ThrowIf.Argument.IsNull(parent);

        // Filter items get no validator, unlike columns and groups.
        return new TableViewFilterTreeItem(name ?? Strings.Filter, id ?? GetNewId(), parent);
    }

    /// <inheritdoc/>
    public TableViewColumnReflectionTreeItem CreateReflectionItem(
        string name,
        Bitmap columnIcon,
        InstanceId columnId,
        TableViewGroupReflectionTreeItem parent,
        InstanceId? id = null,
        TableViewReflectionMask mask = null,
        string defaultValueForAbsentProperties = null,
        JoinType joinType = JoinType.OutputTheValue,
        SortingType sortingType = SortingType.None,
        string separator = null,
        TableViewPostSummationMask postSummationMask = null)
    {
        ThrowIf.Argument.IsNull(columnIcon);
        ThrowIf.Argument.IsNull(parent);
        ThrowIf.Argument.IsNull(name);

        // Only non-null strings are converted; nulls fall through to the defaults set after
        // construction.
        defaultValueForAbsentProperties = defaultValueForAbsentProperties?.ReplaceSpecialSymbolsWithStringRepresentations();
        separator = separator?.ReplaceSpecialSymbolsWithStringRepresentations();

        TableViewColumnReflectionTreeItem newItem = new(_validator, _maskConverter, name, columnIcon,
            id ?? GetNewId(), parent, mask, postSummationMask)
        {
            Column = columnId,
            JoinType = joinType,
            SortingType = sortingType
        };

        // Separator and default value are assigned after the initializer, so the stored values are
        // the converted strings or the defaults, never null.
        newItem.Separator = separator ?? string.Empty;
        newItem.DefaultValueForAbsentProperties = defaultValueForAbsentProperties ?? Strings.PropertyIsAbsent;
        // The handler is static, so the subscription holds no reference to this factory. It is
        // attached only after the initial SortingType is set, so that first value does not touch
        // the parent's sorting order.
        newItem.PropertyChanged += OnSortingTypeChanged;

        return newItem;
    }

    /// <inheritdoc/>
    public TableViewFamilyFilterTreeItem CreateFamilyFilterItem(IFamilyFacadeData facadeData,
        TableViewFilterTreeItem parent, FilterByFamilyCondition condition,
        FamilyLocationInHierarchy familyLocation, AbsenceFamilyLocation absenceFamilyLocation,
        InstanceId? id = null)
    {
        ThrowIf.Argument.IsNull(familyLocation);
        ThrowIf.Argument.IsNull(parent);
        ThrowIf.Argument.IsNull(facadeData);

        // FamilyLocationInHierarchy is split into its Location and Level; condition and absence
        // location are stored as given.
        return new TableViewFamilyFilterTreeItem(facadeData, id ?? GetNewId(), parent, _templateTreeItemValidator)
        {
            Condition = condition,
            FamilyLocation = familyLocation.Location,
            FamilyLocationLevel = familyLocation.Level,
            AbsenceFamilyLocation = absenceFamilyLocation
        };
    }

    /// <inheritdoc/>
    public TableViewPropertyFilterTreeItem CreatePropertyFilterItem(IPropertyData propertyData,
        TableViewFamilyFilterTreeItem parent, TableViewPropertyFilterExpression expression = null)
    {
        ThrowIf.Argument.IsNull(parent);
        ThrowIf.Argument.IsNull(propertyData);

        // Without an expression, a new one is built around a FamilyId wrapping a freshly generated
        // id, not the id of the parent family filter.
        expression ??= new TableViewPropertyFilterExpression(new FamilyId(GetNewId()));

        return new TableViewPropertyFilterTreeItem(propertyData,
            _expressionConverter, parent, expression);
    }

    private void OnColumnAdded(TableViewColumnTreeItem columnItem)
    {
        ColumnAdded?.Invoke(new ColumnItemAddedEventArgs(columnItem));
    }

    /// <summary>
    /// Both the model part and the object part come from new Guids, so a created item's id points
    /// at no existing model object.
    /// </summary>
    private static InstanceId GetNewId() =>
        new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    /// <summary>
    /// Picks the first free name among Strings.NewColumn, then "NewColumn 2", "NewColumn 3", and so
    /// on. For example, if the siblings already use the bare name and the " 2" variant, the loop
    /// tests both, finds them taken, and returns the " 3" variant. Numbering starts at 2 because
    /// the bare name counts as the first.
    /// </summary>
    private static string GetDefaultColumnName(TableShapeTreeItem parent)
    {
        ConstantList<string> names = parent.Items.ToConstantList(item => item.ColumnName);

        string name = Strings.NewColumn;
        int i = 2;

        while (names.Contains(name))
            name = $"{Strings.NewColumn} {i++}";

        return name;
    }

    /// <summary>
    /// Keeps the parent's sorting order in step with the column: None removes the column, any
    /// other value appends it at the end.
    /// </summary>
    private static void OnSortingTypeChanged(object sender, PropertyChangedEventArgs args)
    {
        // Every other property change and any non-reflection sender is ignored.
        if (sender is not TableViewColumnReflectionTreeItem columnReflection ||
            !string.Equals(args.PropertyName, nameof(TableViewColumnReflectionTreeItem.SortingType),
                StringComparison.Ordinal))
            return;

        TableViewGroupReflectionTreeItem parent = columnReflection.Parent;

        if (columnReflection.SortingType == SortingType.None)
        {
            // The Contains checks in both branches make repeated changes harmless. With order [A,
            // B], setting C to a sort type gives [A, B, C]; setting A to None gives [B, C];
            // switching B between two non-None types leaves it in place.
            if (!parent.ColumnsSortingOrderOfTreeItem.ColumnsSortingOrder.Contains(columnReflection.Column))
                return;

            // The with expression builds a new value and assigns it to the property, so the
            // parent's setter runs instead of the old value being changed in place.
            parent.ColumnsSortingOrderOfTreeItem = parent.ColumnsSortingOrderOfTreeItem with
            {
                ColumnsSortingOrder = ModifyCollection(
                    parent.ColumnsSortingOrderOfTreeItem.ColumnsSortingOrder,
                    b => b.Remove(columnReflection.Column))
            };
        }
        else
        {
            if (parent.ColumnsSortingOrderOfTreeItem.ColumnsSortingOrder.Contains(columnReflection.Column))
                return;

            parent.ColumnsSortingOrderOfTreeItem = parent.ColumnsSortingOrderOfTreeItem with
            {
                ColumnsSortingOrder = ModifyCollection(
                    parent.ColumnsSortingOrderOfTreeItem.ColumnsSortingOrder,
                    b => b.Add(columnReflection.Column))
            };
        }
    }

    /// <summary>
    /// Copies the list into a builder, applies the edit and returns a new list; the list passed in
    /// is not modified.
    /// </summary>
    private static ConstantList<T> ModifyCollection<T>(ConstantList<T> collection,
        Action<ConstantList<T>.Builder> builderAction)
    {
        ConstantList<T>.Builder builder = ConstantList.CreateBuilder(collection.AsEnumerable());
        builderAction(builder);
        return builder.MoveToConstant();
    }
}
