/*
 * Base for WPF value converters that show a table view mask as plain text. A subclass pulls the
 * tree item and the mask out of the bound value. Convert then collects the group counters visible
 * from that tree item as an id-to-name map and builds a mask-to-substrings converter in a short
 * child lifetime. It returns the joined text of the substrings that converter yields. Turning text
 * back into a mask is left to each subclass.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;
using Eldeza.Container;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.DataProvider;
using Eldeza.TableView.Visualization.Substrings;
using Eldeza.TableView.Visualization.TreeItems;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.StructLinq;

namespace Eldeza.TableView.Visualization.Implementation;

internal abstract class TableMaskConverter : IValueConverter
{
    private readonly ILifetime _lifetime;
    private readonly IFactory<IConcurrentTableViewMaskToSubstringsConverter> _maskConverterFactory;
    private readonly ITableViewDataFromTreeItemExtractor _tableViewDataExtractor;

    protected TableMaskConverter(ILifetime lifetime, IFactory<IConcurrentTableViewMaskToSubstringsConverter> maskConverterFactory,
        ITableViewDataFromTreeItemExtractor tableViewDataExtractor)
    {
        Guard.ThrowIf.Argument.IsNull(tableViewDataExtractor, nameof(tableViewDataExtractor));
        Guard.ThrowIf.Argument.IsNull(maskConverterFactory, nameof(maskConverterFactory));
        Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));

        _lifetime = lifetime;
        _maskConverterFactory = maskConverterFactory;
        _tableViewDataExtractor = tableViewDataExtractor;
    }

    protected abstract bool TryGetMask(object value, [MaybeNullWhen(false)] out ITableViewTreeItem treeItem,
        [MaybeNullWhen(false)] out MaskWithDependencies mask);

    public abstract object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));

        // A value the subclass cannot read yields an empty string rather than an error.
        if (!TryGetMask(value, out var treeItem, out var mask))
        {
            return string.Empty;
        }

        var counters = _tableViewDataExtractor.GetTableViewGroupCountersProvider(treeItem) //
            .ProvideCounters().ToConstantDictionary(static counter => counter.Id, static counter => counter.Name);

        var countersNames = new CountersNames(counters);
        // The child lifetime is disposed when Convert returns. string.Concat reads the whole
        // substring sequence before that, so no substring is read after the converter's lifetime
        // ends.
        using var maskConverterOwner = _lifetime.CreateLifetime();

        return string.Concat(_maskConverterFactory.Create(maskConverterOwner).SplitToSubstrings(mask, countersNames) //
            .AsEnumerable() //
            .Select(static substring => substring.Text));
    }
}
