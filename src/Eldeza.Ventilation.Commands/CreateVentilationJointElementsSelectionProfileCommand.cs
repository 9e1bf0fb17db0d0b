using Eldeza.Editor.Basic.Events.Product;

namespace Eldeza.Ventilation.Commands;

/// <summary>
/// Creates a ventilation joint elements selection profile: a product with the given name holding the ventilation
/// profile family.
/// </summary>
public sealed class CreateVentilationJointElementsSelectionProfileCommand : CreateJointElementsSelectionProfileCommand
{
    public CreateVentilationJointElementsSelectionProfileCommand(string name)
        : base(name)
    {
        Guard.ThrowIf.Argument.IsNull(name);
    }
}
