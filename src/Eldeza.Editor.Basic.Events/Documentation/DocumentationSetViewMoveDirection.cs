namespace Eldeza.Editor.Basic.Events.Documentation;

/// <summary>
/// The direction a view moves by one step within its documentation set.
/// </summary>
public enum DocumentationSetViewMoveDirection
{
    Up,
    Down
}
