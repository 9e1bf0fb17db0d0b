namespace Eldeza.Api.CollaborationRepository;

/// <summary>
/// Репозиторий коллаборации: чтение (<see cref="ICollaborationRepositoryReader"/>) и публикация
/// моделей обмена (<see cref="ICollaborationRepositoryWriter"/>). Создается <see cref="CollaborationRepositoryBuilder"/>.
/// </summary>
public interface ICollaborationRepository : ICollaborationRepositoryReader, ICollaborationRepositoryWriter;
