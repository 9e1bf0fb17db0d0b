// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the gate's observer of time spent in plug-in code.
namespace Prisarix.CadInterop.Diagnostics
{
    /// <summary>
    /// Told by the gate when plug-in code starts and ends and when it waits for user input.
    /// </summary>
    public interface IClientCodeObserver
    {
        void ClientCodeEntered();

        void ClientCodeExited();

        void UserInputWaitStarted();

        void UserInputWaitFinished();
    }
}
