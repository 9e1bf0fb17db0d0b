/*
 * Marks a class, but not its subclasses, with an optional DwgClassName set as a named property.
 */
namespace Eldeza.CadPlatform.CadObjectInheritors.Attributes;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class CadDbObjectInheritorAttribute : Attribute
{
    public CadDbObjectInheritorAttribute()
    { }

    public String DwgClassName { get; set; }
}
