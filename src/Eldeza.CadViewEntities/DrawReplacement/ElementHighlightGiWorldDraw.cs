/*
 * Wraps a world draw so that its geometry and its higher-level calls draw in one highlight color.
 * The constructor builds one colored geometry wrapper from the inner draw's geometry and traits,
 * and Geometry returns that same instance on every call. The MText, block table record and
 * parametric graphic calls each open a colored traits cookie, forward to the inner draw and
 * dispose the cookie once the call returns.
 */
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewEntities.DrawReplacement;

internal sealed class ElementHighlightGiWorldDraw : IGiWorldDraw
{
    private readonly IGiWorldDraw _giWorldDraw;
    private readonly Eldeza.CommonValueObjects.Color _color;
    private readonly ElementHighlightGiGeometry _elementHighlightGiGeometry;


    public ElementHighlightGiWorldDraw(IGiWorldDraw giWorldDraw, Eldeza.CommonValueObjects.Color color)
    {
        Guard.ThrowIf.Argument.IsNull(giWorldDraw);
        Guard.ThrowIf.Argument.IsNull(color);

        _giWorldDraw = giWorldDraw;
        _color = color;
        // The inner draw's geometry and traits are read once, here, so the wrapper keeps the
        // objects the inner draw returned at construction.
        _elementHighlightGiGeometry = new ElementHighlightGiGeometry(_giWorldDraw.Geometry(), _giWorldDraw.SubEntityTraits(), _color);
    }


    public IGiWorldGeometry Geometry()
    {
        return _elementHighlightGiGeometry;
    }


    public IGiSubEntityTraits SubEntityTraits() => _giWorldDraw.SubEntityTraits();


    public void DrawMText(IMText textCookie)
    {
        Guard.ThrowIf.Argument.IsNull(textCookie);

        using GiSubEntityTraitsCookie _ = NewColoredTraits();
        _giWorldDraw.DrawMText(textCookie);
    }


    public bool TryDrawBlockTableRecord(OpenCadObjectService openCadObjectService, Prisarix.CadInterop.Objects.Primitives.ObjectId blockTableRecordId)
    {
        using GiSubEntityTraitsCookie _ = NewColoredTraits();
        return _giWorldDraw.TryDrawBlockTableRecord(openCadObjectService, blockTableRecordId);
    }


    public void DrawParametricGraphic(EntityController entityController, Guid partId)
    {
        using GiSubEntityTraitsCookie _ = NewColoredTraits();
        _giWorldDraw.DrawParametricGraphic(entityController, partId);
    }


    /// <summary>
    /// Converts the stored color anew on each call, unlike the geometry wrapper, which converts it
    /// once.
    /// </summary>
    private GiSubEntityTraitsCookie NewColoredTraits()
    {
        GiSubEntityTraitsCookie cookie = _giWorldDraw.SubEntityTraits().NewTraits();
        (Prisarix.CadInterop.Objects.Primitives.Color cadColor, Prisarix.CadInterop.Objects.Primitives.Transparency transparency) = _color.ToCadColor();
        cookie.SetColor(cadColor);
        cookie.SetTransparency(transparency);
        return cookie;
    }
}
