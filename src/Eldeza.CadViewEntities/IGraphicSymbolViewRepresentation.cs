namespace Eldeza.CadViewEntities;

/// <summary>
/// A drawn graphic symbol (Eldeza.CadViewDocuments's graphic symbol representations): a grip dragged on it is an ordinary move, not an
/// associative one, and the commands that work on symbols pick it out of a selection by this type; it shows the
/// instance the symbol is bound to.
/// </summary>
public interface IGraphicSymbolViewRepresentation : IViewRepresentationWithBoundInstance
{
}
