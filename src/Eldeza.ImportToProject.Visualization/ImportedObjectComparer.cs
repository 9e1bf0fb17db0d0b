/*
 * Orders hierarchy nodes so that every non-leaf catalog node sorts before every leaf. Two catalogs
 * are ordered first by the numbers GetOrderNumberOrZero gives for their names, then by name.
 * Leaves, and pairs with a null side, are compared by name text with
 * StringWithNumbersComparerHelper, ignoring case.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProductCategorization.Ui;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.StringFormatUtils;

namespace Eldeza.ImportToProject.Visualization;

internal sealed partial class ImportedObjectComparer<T> : Comparer<T>
    where T : HierarchyNodeViewModel
{
    public override int Compare(T? left, T? right)
    {
        if (left != null && right != null)
        {
            var leftIsCatalog = left.IsLeaf == false;
            var rightIsCatalog = right.IsLeaf == false;
            if (leftIsCatalog && !rightIsCatalog)
                return -1;
            if (!leftIsCatalog && rightIsCatalog)
                return 1;
            if (leftIsCatalog && rightIsCatalog)
                return CompareCatalogs(left.Name.Text, right.Name.Text);
        }
        return StringWithNumbersComparerHelper.Compare(left?.Name.Text, right?.Name.Text, StringComparison.OrdinalIgnoreCase);
    }

    private int CompareCatalogs(
        string catalog1,
        string catalog2)
    {
        // For example, if catalog A yields 2 and catalog B yields 1, B sorts first whatever their
        // names. Equal numbers, such as two zeros, fall back to the name comparison.
        var categoryOrderResult = GetOrderNumberOrZero(catalog1).CompareTo(GetOrderNumberOrZero(catalog2));
        if (categoryOrderResult != 0)
            return categoryOrderResult;
        return StringWithNumbersComparerHelper.Compare(catalog1, catalog2, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Built per comparer instance from ProjectHierarchyOrderProvider and keyed by the category's
    /// Name.
    /// </summary>
    private readonly ConstantDictionary<string, int> _categoryOrder = ProjectHierarchyOrderProvider.ProjectHierarchyOrder
        .ToConstantDictionary(pair => pair.Key.Name, pair => pair.Value);
}
