/*
 * Disables the UI dispatcher manager controller as a side effect of construction. DllMain
 * registers it in a short nested lifetime during Uninit, before the application lifetime is
 * disposed.
 */
using Eldeza.Core;
using Prisarix.Common.Guard;

namespace Eldeza.CadLoader
{
    /// <summary>
    /// The UI dispatcher manager deinitializer.
    /// </summary>
    public sealed class UIDispatcherManagerDeinitializer
    {
        public UIDispatcherManagerDeinitializer(IConcurrentUIDispatcherManagerController dispatcherManagerController)
        {
            Guard.ThrowIf.Argument.IsNull(dispatcherManagerController, nameof(dispatcherManagerController));
            dispatcherManagerController.Disable();
        }
    }
}
