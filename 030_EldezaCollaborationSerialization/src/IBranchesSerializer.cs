namespace Eldeza.Collaboration.Serialization
{
  /// <summary>
  /// Сериализатор веток
  /// </summary>
  public interface IBranchesSerializer
  {
  }
}
