// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the base of a plug-in's custom database objects.
namespace Prisarix.CadInterop.Objects.CustomObjects
{
    /// <summary>
    /// A custom (plug-in defined) object kept in a drawing database; the host hands it to the
    /// deserialization reactors when it reads one from a file.
    /// </summary>
    public abstract partial class CadDbObjectBase
    {
    }
}
