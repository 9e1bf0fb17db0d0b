/*
 * Declares asynchronous start and end of a project lifetime; starting takes the project
 * configuration to apply.
 */
using System.Threading.Tasks;

namespace Eldeza.Core.Container.ProjectScope
{
    public interface IConcurrentProjectLifeTimeManager
    {
        Task BeginLifeTimeAsync(IProjectConfiguration projectConfiguration);
        Task EndLifeTimeAsync();
    }
}
