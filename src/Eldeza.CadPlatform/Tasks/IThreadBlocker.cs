/*
 * BlockThread takes a CancellationTokenSource; Interrupt takes no arguments and returns nothing.
 */
using System.Threading;
using JetBrains.Annotations;

namespace Eldeza.CadPlatform.Tasks
{
    [PublicAPI]
    public interface IThreadBlocker
    {
        void Interrupt();

        void BlockThread(CancellationTokenSource tokenSource);
    }
}
