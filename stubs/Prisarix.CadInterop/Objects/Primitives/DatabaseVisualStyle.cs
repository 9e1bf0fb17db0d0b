// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the visual styles a new drawing is made with.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The visual style a new drawing's views are shown in.
    /// </summary>
    public enum DatabaseVisualStyle
    {
        Hidden,
        ConceptualTransparentGray
    }
}
