// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the controller of a quit in progress.
namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    /// <summary>
    /// Handed to quit reactors; a veto stops the quit.
    /// </summary>
    public interface IQuitReactorController
    {
        void Veto();
    }
}
