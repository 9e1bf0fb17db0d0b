namespace Eldeza.Collaboration.VCS
{
  /// <summary>
  /// Ветка истории проекта
  /// </summary>
  public sealed class Branch
  {
    /// <summary>
    /// Создаёт ветку
    /// </summary>
    /// <param name="id">
    /// Идентификатор ветки
    /// </param>
    /// <param name="branchName">
    /// Имя ветки
    /// </param>
    public Branch(BranchId id, string branchName)
    {
      Guard.ThrowIf.Argument.IsNull(id, nameof(id));
      Guard.ThrowIf.Argument.IsNull(branchName, nameof(branchName));

      Id = id;
      BranchName = branchName;
    }

    /// <summary>
    /// Идентификатор ветки
    /// </summary>
    public BranchId Id { get; }

    /// <summary>
    /// Имя ветки
    /// </summary>
    public string BranchName { get; }
  }
}
