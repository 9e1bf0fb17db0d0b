// Stand-in for the CAD host's interop library (Prisarix.CadInterop): where a multi-line text is attached to its location.
namespace Prisarix.CadInterop.Objects.Primitives.MText
{
    public enum AttachmentPoint
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
}
