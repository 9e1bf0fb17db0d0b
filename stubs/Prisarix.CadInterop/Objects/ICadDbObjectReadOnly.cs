// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a database object opened to read.
namespace Prisarix.CadInterop.Objects
{
    /// <summary>
    /// An object of a drawing database as the host hands it to reactors, to read only; the plug-in
    /// code on the built path passes it on without reading it.
    /// </summary>
    public interface ICadDbObjectReadOnly
    {
    }
}
