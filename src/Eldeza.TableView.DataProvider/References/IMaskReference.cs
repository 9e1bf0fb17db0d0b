namespace Eldeza.TableView.DataProvider.References;

/// <summary>
/// A reference a mask's placeholder stands for (a property, a counter, a sum).
/// </summary>
internal interface IMaskReference
{
    /// <summary>
    /// The reference's value, type and allowed values, as the provider gives them.
    /// </summary>
    MaskReferenceValue GetValue(TableViewMaskReferenceValueProvider valueProvider);
}
