using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Guard;

namespace Eldeza.Pipeline.BimBlocks
{
  /// <summary>
  /// Реализация провайдера переходных семейств без дополнительного состояния.
  /// </summary>
  public sealed class ConcurrentFamilyFacadeProvider : ConcurrentFamilyFacadeProviderBase,
      IConcurrentFamilyFacadeProvider
  {
    /// <summary>
    /// Сервис для поиска и сопоставления записей фасадов семейств.
    /// </summary>
    private readonly IConcurrentTransientFamilyIdentificationService _transientFamilyIdentificationService;

    /// <summary>
    /// Создает экземпляр потокобезопасного провайдера фасадов семейств с обнаружением переходных семейств.
    /// </summary>
    /// <param name="repoDependency">Зависимость от провайдера последних событий из хранилища.</param>
    /// <param name="repository">Зависимость от потокобезопасного репозитория.</param>
    /// <param name="transientFamilyIdentificationService">Зависимость для получения информации о переходных семействах.</param>
    public ConcurrentFamilyFacadeProvider(
        IDependency<IConcurrentRepoLastEventsProvider> repoDependency,
        IConcurrentRepository repository,
        IConcurrentTransientFamilyIdentificationService transientFamilyIdentificationService)
      : base(repoDependency, repository)
    {
      // All three arguments are checked here as well, after the base constructor has already
      // received two of them.
      Guard.ThrowIf.Argument.IsNull(transientFamilyIdentificationService, nameof(transientFamilyIdentificationService));
      Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
      Guard.ThrowIf.Argument.IsNull(repoDependency, nameof(repoDependency));
      _transientFamilyIdentificationService = transientFamilyIdentificationService;
    }

    /// <inheritdoc/>
    protected override bool ShouldHandle(FamilyId id) => !_transientFamilyIdentificationService.IsTransientFamily(id);
  }
}
