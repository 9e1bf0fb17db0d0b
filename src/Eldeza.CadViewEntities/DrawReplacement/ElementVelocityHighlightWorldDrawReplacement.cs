/*
 * Supplies the world side of velocity highlighting by wrapping each draw the base class's delegate
 * receives in a world draw that paints in the velocity color.
 */
using Eldeza.CommonValueObjects;

namespace Eldeza.CadViewEntities.DrawReplacement;

[WorldDrawReplacement]
internal sealed class ElementVelocityHighlightWorldDrawReplacement : ElementVelocityHighlightReplacement<IGiWorldDraw>, IWorldDrawReplacement
{
    protected override IGiWorldDraw NewElementVelocityHighlightDraw(IGiWorldDraw draw, Eldeza.CommonValueObjects.Color highlightColor)
    {
        Guard.ThrowIf.Argument.IsNull(draw);
        Guard.ThrowIf.Argument.IsNull(highlightColor);

        return new ElementHighlightGiWorldDraw(draw, highlightColor);
    }
}
