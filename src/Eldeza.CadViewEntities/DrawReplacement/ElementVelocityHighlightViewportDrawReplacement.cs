/*
 * Supplies the viewport side of velocity highlighting: each draw the base class's delegate
 * receives is wrapped in a viewport draw that paints in the velocity color.
 */
using Eldeza.CommonValueObjects;

namespace Eldeza.CadViewEntities.DrawReplacement;

[ViewportReplacement]
internal sealed class ElementVelocityHighlightViewportDrawReplacement : ElementVelocityHighlightReplacement<IGiViewportDraw>, IViewportDrawReplacement
{
    protected override IGiViewportDraw NewElementVelocityHighlightDraw(IGiViewportDraw draw, Eldeza.CommonValueObjects.Color highlightColor)
    {
        Guard.ThrowIf.Argument.IsNull(draw);
        Guard.ThrowIf.Argument.IsNull(highlightColor);

        return new ElementHighlightGiViewportDraw(draw, highlightColor);
    }
}
