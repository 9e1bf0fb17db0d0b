/*
 * Wraps a viewport draw so that the geometry it hands out paints in one highlight color, while the
 * viewport and the sub-entity traits come from the wrapped draw unchanged.
 */
using Eldeza.CommonValueObjects;

namespace Eldeza.CadViewEntities.DrawReplacement;

internal sealed class ElementHighlightGiViewportDraw : IGiViewportDraw
{
    private readonly IGiViewportDraw _giViewportDraw;
    private readonly Eldeza.CommonValueObjects.Color _color;


    public ElementHighlightGiViewportDraw(IGiViewportDraw giViewportDraw, Eldeza.CommonValueObjects.Color color)
    {
        Guard.ThrowIf.Argument.IsNull(giViewportDraw);
        Guard.ThrowIf.Argument.IsNull(color);

        _giViewportDraw = giViewportDraw;
        _color = color;
    }


    /// <summary>
    /// Builds a new colored geometry wrapper on every call, around the inner viewport geometry and
    /// the inner traits.
    /// </summary>
    public IGiViewportGeometry ViewportGeometry()
    {
        IGiSubEntityTraits subEntityTraits = SubEntityTraits();

        var giViewportGeometry = new ElementHighlightGiGeometry(_giViewportDraw.ViewportGeometry(), subEntityTraits, _color);

        return giViewportGeometry;
    }


    public IGiViewport Viewport() => _giViewportDraw.Viewport();


    public IGiSubEntityTraits SubEntityTraits() => _giViewportDraw.SubEntityTraits();
}
