/*
 * Marker attribute for classes; it carries no data of its own.
 */
namespace Eldeza.PropertyPage.Interfaces;

[AttributeUsage(AttributeTargets.Class)]
public sealed class CompositePropertyDescriptionConverterAttribute : Attribute
{
    #region Construction and Destruction

    public CompositePropertyDescriptionConverterAttribute()
    {
    }

    #endregion
}
