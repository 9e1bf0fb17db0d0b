namespace Eldeza.CadContextMenu.MenuCommandParameters;

/// <summary>
/// Parameters a menu command hands to the CAD command it starts; the manager keys them by their
/// runtime type.
/// </summary>
public interface IMenuCommandParameters
{
}
