// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's quit reactor contract.
namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    /// <summary>
    /// Told when the host begins to quit; it may veto the quit through the controller.
    /// </summary>
    public interface IQuitReactor : IApplicationReactor
    {
        void BeginQuit(IQuitReactorController quitReactorController);
    }
}
