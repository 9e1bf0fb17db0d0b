// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the base of the host's reactor contracts.
namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    /// <summary>
    /// A reactor the host calls; each kind of reactor declares its own events.
    /// </summary>
    public interface IApplicationReactor
    {
    }
}
