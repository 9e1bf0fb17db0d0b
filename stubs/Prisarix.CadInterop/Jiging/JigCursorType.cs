// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the cursor shown while dragging.
namespace Prisarix.CadInterop.Jiging
{
    /// <summary>
    /// The cursor shape during a drag.
    /// </summary>
    public enum JigCursorType
    {
        Crosshair,
        CrossHair,
        ConstraintXyz,
        EntitiesSelection,
        NoArrows,
        Rectangular,
        Traverse
    }
}
