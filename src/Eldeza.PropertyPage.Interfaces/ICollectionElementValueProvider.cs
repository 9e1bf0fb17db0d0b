namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// A wrapper of one collection element, edited on the property page in place of the element.
/// </summary>
/// <typeparam name="TCollectionElement">Type of the wrapped collection element.</typeparam>
public interface ICollectionElementValueProvider<out TCollectionElement>
{
    /// <summary>
    /// The collection element as the wrapper holds it now.
    /// </summary>
    TCollectionElement GetValue();
}
