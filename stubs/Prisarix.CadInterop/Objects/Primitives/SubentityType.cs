// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the kinds of subentity a path can name.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The kind of a picked subentity.
    /// </summary>
    public enum SubentityType
    {
        NullSubentityType,
        FaceSubentityType,
        EdgeSubentityType,
        VertexSubentityType,
        SolidFaceType
    }
}
