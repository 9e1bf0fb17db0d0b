using Eldeza.PropertyPage.Interfaces;

namespace Eldeza.IfcMapping.Visualization.EditHistory;

/// <summary>
/// Wraps a property description so that the values set through it are kept in the edit history.
/// </summary>
public interface IUndoablePropertyDescriptionFactory
{
    /// <summary>
    /// Gives the undoable form of the property description.
    /// </summary>
    IPropertyDescription Create(IPropertyDescription original);
}
