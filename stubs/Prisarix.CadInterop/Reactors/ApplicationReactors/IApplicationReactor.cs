// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's own application reactor contract.
namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    /// <summary>
    /// Told by the host, on its main thread, when the application starts and ends.
    /// </summary>
    public interface IApplicationReactor
    {
        void OnInitialize(CadEnvironment environment);

        void OnDeinitialize(CadEnvironment environment);
    }
}
