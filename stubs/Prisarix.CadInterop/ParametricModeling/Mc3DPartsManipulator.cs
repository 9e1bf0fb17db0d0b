// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's 3D parts service.
namespace Prisarix.CadInterop.ParametricModeling
{
    /// <summary>
    /// Works with parametric 3D parts. No member of it is called on the plug-in's start path, so the stand-in holds none.
    /// </summary>
    public sealed class Mc3DPartsManipulator;
}
