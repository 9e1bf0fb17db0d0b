namespace Eldeza.ModelsRepository.Objects.Implementation
{
  /// <summary>
  /// Marks a repository object that opens a context of its own: the objects below it are read in the context its
  /// identifier names.
  /// </summary>
  public interface IContextBoundaryObject
  {
  }
}
