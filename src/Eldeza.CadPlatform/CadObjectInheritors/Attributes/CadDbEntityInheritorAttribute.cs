/*
 * Marks a class, but not its subclasses, with the menu handler types passed to it and an optional
 * DwgClassName. With no handlers passed, MenuHandlers is empty.
 */
namespace Eldeza.CadPlatform.CadObjectInheritors.Attributes;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class CadDbEntityInheritorAttribute : Attribute
{
    public CadDbEntityInheritorAttribute(params Type[] menuHandlers)
    {
        Guard.ThrowIf.Argument.IsNull(menuHandlers, nameof(menuHandlers));
        MenuHandlers = menuHandlers;
    }


    public IReadOnlyList<Type> MenuHandlers { get; }
    public String DwgClassName { get; set; }
}
