using Eldeza.Api.Repository;
using Eldeza.Api.Repository.VCS;
using Eldeza.ModelsRepository;

namespace Eldeza.Api.CollaborationRepository.EldezaRepositoryAccess;

/// <summary>
/// Основной прокси, отделяющий внутреннее использование от внешнего.
/// Следуя принципу единственной ответственности, вешает ключевую обязанность
/// проксирования именно на класс.
/// </summary>
internal sealed class ApiRepositoryVcsControllerFactoryProxy : IApiRepositoryVcsControllerFactoryProxy
{
    /// <inheritdoc/>
    public IApiRepositoryVcsController Create(IConcurrentRepository repository)
    {
        // A null repository fails here with an argument error instead of inside the static
        // factory.
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

        return ApiRepositoryVcsControllerFactory.Create(repository);
    }
}
