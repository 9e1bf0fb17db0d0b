// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's viewport drawing context.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// What the host draws into for one viewport. No member of it is called by the built plug-in code, so the stand-in holds none.
    /// </summary>
    public interface IGiViewportDraw;
}
