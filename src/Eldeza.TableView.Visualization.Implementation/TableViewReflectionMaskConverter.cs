/*
 * Lets the shared table mask conversion work with reflection masks. Values that pair a mask with
 * its tree item are unpacked into that tree item and a mask object the base class can use, and any
 * other value is rejected. Back-conversion only passes through values of that paired type.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.TableView.Visualization.Implementation;

namespace Eldeza.TableView.Visualization.Implementation
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using Eldeza.CommonValueObjects.Editors;
    using Eldeza.Container;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.TableView;
    using Eldeza.TableView.DataProvider;
    using Eldeza.TableView.Visualization;
    using Eldeza.TableView.Visualization.TreeItems;
    using Guard;

    /// <summary>
    /// Представляет конвертер маски выборки реквизитов.
    /// </summary>
    /// <seealso cref="TableMaskConverter" />
    /// <seealso cref="ITableViewReflectionMaskConverter" />
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class TableViewReflectionMaskConverter : TableMaskConverter, ITableViewReflectionMaskConverter
    {
        /// <summary>
        /// All three dependencies are forwarded to the base converter; this class keeps no fields
        /// of its own.
        /// </summary>
        public TableViewReflectionMaskConverter(ILifetime lifetime,
            IFactory<IConcurrentTableViewMaskToSubstringsConverter> maskConverterFactory,
            ITableViewDataFromTreeItemExtractor tableViewDataExtractor)
            : base(lifetime, maskConverterFactory, tableViewDataExtractor)
        {
            ThrowIf.Argument.IsNull(tableViewDataExtractor, nameof(tableViewDataExtractor));
            ThrowIf.Argument.IsNull(maskConverterFactory, nameof(maskConverterFactory));
            ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
        }

        /// <inheritdoc />
        protected override bool TryGetMask(object value, [MaybeNullWhen(false)] out ITableViewTreeItem treeItem,
            [MaybeNullWhen(false)] out MaskWithDependencies mask)
        {
            ThrowIf.Argument.IsNull(value, nameof(value));

            // Only a mask already paired with its tree item is accepted, and the raw mask is
            // wrapped in MaskWithDependencies for the base class.
            if (value is ReflectionMaskOfTreeItem maskOfTreeItem)
            {
                treeItem = maskOfTreeItem.TreeItem;
                mask = new MaskWithDependencies(maskOfTreeItem.Mask);
                return true;
            }

            // On rejection both outputs are set to default, which the MaybeNullWhen(false)
            // annotations allow.
            treeItem = default;
            mask = default;
            return false;
        }

        /// <inheritdoc />
        public override object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            ThrowIf.Argument.IsNull(value, nameof(value));
            // Any non-null value that is not a ReflectionMaskOfTreeItem yields null rather than an
            // exception; a null value throws at the check above.
            return value as ReflectionMaskOfTreeItem;
        }
    }
}
