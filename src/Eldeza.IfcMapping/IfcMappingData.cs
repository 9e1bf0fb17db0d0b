/*
 * Holds the mapping setup loaded for one product: its id and name, one profile per IFC version,
 * and the issues met while loading. Equality and hashing cover the id, the name and the profiles.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping;

public sealed class IfcMappingData : IEquatable<IfcMappingData>
{
  public IfcMappingData(ProductId productId, string productName,
                        ConstantDictionary<IfcVersion, IfcMappingProfile> profiles,
                        ConstantList<string> issues)
  {
    // Both struct collections are checked through IsValid so a default dictionary or list is not
    // accepted; productName must not be null.
    Guard.ThrowIf.Argument.IsStructNotInitialized(issues.IsValid, nameof(issues));
    Guard.ThrowIf.Argument.IsNull(productName);
    Guard.ThrowIf.Argument.IsStructNotInitialized(profiles.IsValid, nameof(profiles));

    ProductId = productId;
    ProductName = productName;
    Profiles = profiles;
    Issues = issues;
  }

  public ProductId ProductId { get; }

  /// <summary>Название продукта.</summary>
  public string ProductName { get; }

  /// <summary>Профили IFC для экспорта и импорта.</summary>
  public ConstantDictionary<IfcVersion, IfcMappingProfile> Profiles { get; }

  /// <summary>Проблемы, возникшие при загрузке настроек мэппинга.</summary>
  public ConstantList<string> Issues { get; }



  /// <summary>
  /// Issues are left out, so two loads of the same product with the same profiles compare equal
  /// even if they reported different problems. Profiles compare by content, not by reference.
  /// </summary>
  public bool Equals(IfcMappingData? other) =>
    other is not null && ProductId.Equals(other.ProductId) && StringComparer.Ordinal.Equals(ProductName, other.ProductName) &&
    Profiles.ContentEqual(other.Profiles);


  public override bool Equals(object? obj) =>
    ReferenceEquals(this, obj) || obj is IfcMappingData x && Equals(x);


  public override int GetHashCode() =>
    HashCode.Combine(ProductId, ProductName.GetHashCode(StringComparison.Ordinal), Profiles.GetContentHashCode());
}
