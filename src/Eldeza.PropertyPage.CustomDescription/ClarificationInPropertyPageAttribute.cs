namespace Eldeza.PropertyPage.CustomDescription;

/// <summary>
/// The clarification (description) the property page shows for the property; its kinds say where the text comes from.
/// </summary>
public abstract class ClarificationInPropertyPageAttribute : System.Attribute
{
}
