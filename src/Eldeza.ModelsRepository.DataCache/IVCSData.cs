using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.Collaboration.VCS;
using Eldeza.Core.Container.ProjectScope;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Данные элемента управления
/// </summary>
public interface IVCSData
{
    /// <summary> Можно ли создавать коммиты в текущую ветку </summary>
    bool CanCommitToCurrentBranch { get; }

    /// <summary> Можно ли исправлять текущий коммит </summary>
    bool CanAmendCurrentCommit { get; }

    /// <summary> Можно ли исправлять версию в новую ветку </summary>
    bool CanAmendCurrentCommitInNewBranch { get; }

    /// <summary> Все ветки которые есть в репе </summary>
    ConstantList<Branch> Branches { get; }

    /// <summary>
    ///     все локальные комиты в текущей ветке, которые старше последнего комита на сервере, или все локальные
    ///     комиты при их отсутствии на сервере
    /// </summary>
    ConstantList<Commit> LocalCommits { get; }

    /// <summary> Id Текущего выбранного комита в текщей ветке </summary>
    CommitId CurrentCommitId { get; }

    /// <summary> Комментарий к текущему выбранному коммиту </summary>
    string CurrentCommitMessage { get; }

    /// <summary> Название текущей активной ветки </summary>
    string CurrentBranchName { get; }

    /// <summary> Признак присоедининности к серверу </summary>
    bool IsAttachedToServer { get; }

    /// <summary> Конфигурация проекта. </summary>
    ICollaborationProjectConfiguration Configuration { get; }

    /// <summary>
    ///     Id коммитов, закоммиченных на сервере
    /// </summary>
    ConstantSet<CommitId> ServerCommitIds { get; }
}
