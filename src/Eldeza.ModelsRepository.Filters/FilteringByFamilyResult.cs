namespace Eldeza.ModelsRepository.Filters;

/// <summary>
/// A family filter's decision on a product instance.
/// </summary>
public enum FilteringByFamilyResult
{
  /// <summary>
  /// Not decided: the instance's parent or other filters decide.
  /// </summary>
  NotSet,

  /// <summary>
  /// The instance is shown.
  /// </summary>
  Allowed,

  /// <summary>
  /// The instance is hidden.
  /// </summary>
  Denied
}
