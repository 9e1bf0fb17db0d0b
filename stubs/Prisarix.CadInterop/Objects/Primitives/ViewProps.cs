// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the properties of a drawing view as the host reports them.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A view's properties; the stand-in carries the view's id.
    /// </summary>
    public readonly record struct ViewProps(nuint ViewPortId);
}
