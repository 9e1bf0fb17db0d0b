/*
 * IsQuitAllowed answers synchronously; TryPrepareForQuitAsync returns a PrepareForQuitResult
 * through a Task.
 */
using System.Threading.Tasks;
using JetBrains.Annotations;

namespace Eldeza.CadPlatform.Reactors.QuitReactors
{
    [PublicAPI]
    public interface IQuitReactorListener
    {
        bool IsQuitAllowed();

        Task<PrepareForQuitResult> TryPrepareForQuitAsync();
    }
}
