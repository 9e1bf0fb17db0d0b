// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's jig factory.
namespace Prisarix.CadInterop.Jiging
{
    /// <summary>
    /// Creates jigs that drag entities under the cursor. No member of it is called on the plug-in's start path, so the stand-in holds none.
    /// </summary>
    public sealed class JigFactory;
}
