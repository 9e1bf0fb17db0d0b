namespace Eldeza.ImportToProject.Visualization;

internal sealed partial class ImportedObjectComparer<T>
{
    /// <summary>
    /// The catalog's place in the project hierarchy order, or 0 for a name the order does not hold.
    /// </summary>
    private int GetOrderNumberOrZero(string catalog) =>
        _categoryOrder.TryGetValue(catalog, out var orderNumber) ? orderNumber : 0;
}
