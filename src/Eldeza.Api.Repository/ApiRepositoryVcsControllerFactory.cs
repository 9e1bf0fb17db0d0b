using Eldeza.Api.Repository.VCS;
using Eldeza.ModelsRepository;
using Prisarix.Guard;

namespace Eldeza.Api.Repository;

/// <summary>
/// <para lang="ru">Фабрика <see cref="IApiRepositoryVcsController"/>.</para>
/// </summary>
public static class ApiRepositoryVcsControllerFactory
{
    /// <summary>
    /// <para lang="ru">Создаёт контроллер VCS поверх потоково-безопасного доступа к репозиторию.</para>
    /// </summary>
    public static IApiRepositoryVcsController Create(IConcurrentRepository repository)
    {
        // A null repository fails here rather than later inside the controller.
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

        return new ApiRepositoryVcsController(repository);
    }
}
