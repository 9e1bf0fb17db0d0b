using Eldeza.Api.Repository;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;

namespace Eldeza.Api.CollaborationRepository.EldezaRepositoryAccess;

/// <summary>
/// Основной прокси, отделяющий внутреннее использование от внешнего.
/// Следуя принципу единственной ответственности, вешает ключевую обязанность
/// проксирования именно на класс.
/// </summary>
internal sealed class ApiConcurrentRepositoryFactoryProxy : IApiConcurrentRepositoryFactoryProxy
{
    private readonly ApiConcurrentRepositoryFactory _factory;

    /// <summary>
    /// Создает прокси.
    /// </summary>
    /// <param name="factory">Фабрика ApiConcurrentRepository.</param>
    public ApiConcurrentRepositoryFactoryProxy(ApiConcurrentRepositoryFactory factory)
    {
        // The proxy never works without a factory, so a null factory is rejected here rather than
        // on the first open call.
        Guard.ThrowIf.Argument.IsNull(factory, nameof(factory));

        _factory = factory;
    }

    /// <inheritdoc/>
    public IConcurrentRepository OpenRepository(IProjectLocation projectLocation)
    {
        // Null is rejected before it reaches the factory, so callers of both open methods get the
        // same argument error.
        Guard.ThrowIf.Argument.IsNull(projectLocation, nameof(projectLocation));

        return _factory.OpenRepository(projectLocation);
    }

    /// <inheritdoc/>
    public IConcurrentRepository OpenNewRepository(IProjectLocation projectLocation)
    {
        Guard.ThrowIf.Argument.IsNull(projectLocation, nameof(projectLocation));

        return _factory.OpenNewRepository(projectLocation);
    }
}
