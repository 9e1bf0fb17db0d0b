/*
 * Forwards the gate's notifications for entering and exiting client code and for waiting on user
 * input to OwnWorkTimeline. DllMain.Configure creates it only when that timeline is enabled.
 */
using Eldeza.Utils.Diagnostics;
using Prisarix.CadInterop.Diagnostics;

namespace Eldeza.CadLoader
{
    internal sealed class OwnWorkGateObserver : IClientCodeObserver
    {
        public void ClientCodeEntered() => OwnWorkTimeline.NotifyCadCallEntered();

        public void ClientCodeExited() => OwnWorkTimeline.NotifyCadCallExited();

        public void UserInputWaitStarted() => OwnWorkTimeline.NotifyUserInputWaitStarted();

        public void UserInputWaitFinished() => OwnWorkTimeline.NotifyUserInputWaitFinished();
    }
}
