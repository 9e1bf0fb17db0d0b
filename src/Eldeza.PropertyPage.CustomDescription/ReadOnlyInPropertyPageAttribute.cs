namespace Eldeza.PropertyPage.CustomDescription;

/// <summary>
/// Marks a property the property page shows but does not let the user edit.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Property, Inherited = false)]
public sealed class ReadOnlyInPropertyPageAttribute : System.Attribute
{
}
