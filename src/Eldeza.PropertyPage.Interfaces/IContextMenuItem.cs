namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// An item of a property's context menu on the property page.
/// </summary>
public interface IContextMenuItem
{
}
