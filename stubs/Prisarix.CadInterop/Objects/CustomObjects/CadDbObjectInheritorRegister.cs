// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's custom object class register.
namespace Prisarix.CadInterop.Objects.CustomObjects
{
    /// <summary>
    /// Registers custom database object classes. No member of it is called on the plug-in's start path, so the stand-in holds none.
    /// </summary>
    public sealed class CadDbObjectInheritorRegister;
}
