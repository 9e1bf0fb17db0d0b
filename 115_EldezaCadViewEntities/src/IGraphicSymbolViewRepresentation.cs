namespace Eldeza.CadViewEntities;

/// <summary>
/// A drawn graphic symbol (164's graphic symbol representations): a grip dragged on it is an ordinary move, not an
/// associative one, and the commands that work on symbols pick it out of a selection by this type.
/// </summary>
public interface IGraphicSymbolViewRepresentation : IViewRepresentation
{
}
