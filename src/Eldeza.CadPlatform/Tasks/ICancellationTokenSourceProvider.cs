/*
 * Internal contract exposing one CancellationTokenSource, grouped in the CadTaskScheduler region.
 */
using System.Threading;

namespace Eldeza.CadPlatform.Tasks
{
    #region CadTaskScheduler
    internal interface ICancellationTokenSourceProvider
    {
        CancellationTokenSource CancellationTokenSource { get; }
    }
    #endregion
}
