/*
 * Converts between a tree item's post-summation mask and the mask form used by the shared table
 * mask converter. TryGetMask unpacks a PostSummationMaskOfTreeItem into its tree item and a
 * MaskWithDependencies built from its post-summation mask. ConvertBack hands a value back only
 * when it already is that pair.
 */
using Eldeza.CommonValueObjects.Editors;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.TableView.DataProvider;
using Eldeza.TableView.Visualization.TreeItems;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Eldeza.TableView.Visualization.Implementation;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class TableViewPostSummationMaskConverter : TableMaskConverter, ITableViewPostSummationMaskConverter
{
    public TableViewPostSummationMaskConverter(ILifetime lifetime, IFactory<IConcurrentTableViewMaskToSubstringsConverter> maskConverterFactory, ITableViewDataFromTreeItemExtractor tableViewDataExtractor)
        : base(lifetime, maskConverterFactory, tableViewDataExtractor)
    {
        Guard.ThrowIf.Argument.IsNull(tableViewDataExtractor, nameof(tableViewDataExtractor));
        Guard.ThrowIf.Argument.IsNull(maskConverterFactory, nameof(maskConverterFactory));
        Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
    }

    /// <summary>
    /// Accepts only a PostSummationMaskOfTreeItem; any other non-null value yields false with both
    /// outputs null, and a null value throws.
    /// </summary>
    protected override bool TryGetMask(object value, [MaybeNullWhen(false)] out ITableViewTreeItem treeItem, [MaybeNullWhen(false)] out MaskWithDependencies mask)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));

        if (value is PostSummationMaskOfTreeItem postSummationMaskTreeItem)
        {
            treeItem = postSummationMaskTreeItem.TreeItem;
            mask = new MaskWithDependencies(postSummationMaskTreeItem.PostSummationMask);
            return true;
        }

        treeItem = null;
        mask = null;
        return false;
    }

    public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // As the reflection mask's converter: a null value throws, any other type converts back
        // to null.
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        // A PostSummationMaskOfTreeItem comes back as the same instance; the as cast gives null
        // for anything else.
        return value as PostSummationMaskOfTreeItem;
    }
}
