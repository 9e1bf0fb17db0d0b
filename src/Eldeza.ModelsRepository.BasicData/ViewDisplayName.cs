namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// The name a view is shown under to the user: its product's name and its own, as the view's drawing is titled
/// ("Product/View").
/// </summary>
public static class ViewDisplayName
{
    /// <summary>
    /// The product's name and the view's, joined by a slash.
    /// </summary>
    public static string Format(string productName, string viewName)
    {
        Guard.ThrowIf.Argument.IsNull(productName);
        Guard.ThrowIf.Argument.IsNull(viewName);

        return $"{productName}/{viewName}";
    }
}
