using Eldeza.Collaboration.VCS;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy;

/// <summary>
/// Транзакция, созданная из незафиксированных операций
/// </summary>
internal readonly record struct CommitResult(Transaction Transaction);
