/*
 * Pairs a product instance id with a status: a real binding, a known absence of binding, or no
 * information. Each case has a factory method, and the two non-valid cases carry
 * ProductInstanceId.Empty. The predicates test the status, not the id.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewEntities;

public sealed record BoundProductInstanceId(ProductInstanceId Value, StatusOfBoundProductInstanceId Status)
{
  public static BoundProductInstanceId Valid(ProductInstanceId productInstanceId)
  {
    return new BoundProductInstanceId(productInstanceId, StatusOfBoundProductInstanceId.Valid);
  }

  public static BoundProductInstanceId NoBoundInstance()
  {
    return new BoundProductInstanceId(ProductInstanceId.Empty, StatusOfBoundProductInstanceId.NoBoundInstance);
  }

  public static BoundProductInstanceId NoInfoAboutBoundInstance()
  {
    return new BoundProductInstanceId(
      ProductInstanceId.Empty,
      StatusOfBoundProductInstanceId.NoInfoAboutBoundInstance);
  }

  public bool IsValid()
  {
    return Status == StatusOfBoundProductInstanceId.Valid;
  }

  /// <summary>
  /// Only the known-absent case returns true here, so the no-information case is neither valid nor
  /// not bound.
  /// </summary>
  public bool IsInstanceNotBound()
  {
    return Status == StatusOfBoundProductInstanceId.NoBoundInstance;
  }
}
