/*
 * Groups mapping profiles, each a product id and name pair, by the IFC version they support. The
 * groups sit in a read-only dictionary that lookups never change.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.Commands;

public sealed class IfcMappingProfilesByVersion
{
  /// <summary>
  /// This is a shared empty instance, for which GetProfiles returns an empty list for every
  /// version.
  /// </summary>
  public static IfcMappingProfilesByVersion Empty { get; } = new(ConstantDictionary<IfcVersion, ConstantList<ProductInfo>>.Empty);

  private readonly ConstantDictionary<IfcVersion, ConstantList<ProductInfo>> _profiles;

  public IfcMappingProfilesByVersion(ConstantDictionary<IfcVersion, ConstantList<ProductInfo>> profiles)
  {
    // The dictionary must be initialized, though it may hold no entries.
    Guard.ThrowIf.Argument.IsStructNotInitialized(profiles.IsValid);

    _profiles = profiles;
  }

  /// <summary>
  /// The profiles that support the version; none for a version the dictionary does not hold.
  /// </summary>
  public ConstantList<ProductInfo> GetProfiles(IfcVersion version) =>
    _profiles.TryGetValue(version, out var profiles) ? profiles : ConstantList<ProductInfo>.Empty;
}
