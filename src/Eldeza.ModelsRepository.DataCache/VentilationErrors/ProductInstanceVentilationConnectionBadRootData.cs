/*
 * Describes one product instance whose ventilation connection has a bad root, by id, name,
 * position and status text. Equality is by value: all four members must match, and both strings
 * are compared ordinally. GetHashCode mixes the same four members, so equal objects hash alike and
 * can be used as set or dictionary keys.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System;

namespace Eldeza.ModelsRepository.DataCache.VentilationErrors;

public sealed class ProductInstanceVentilationConnectionBadRootData : IEquatable<ProductInstanceVentilationConnectionBadRootData>
{
  public ProductInstanceVentilationConnectionBadRootData(
    ProductInstanceId id,
    string name,
    Position3D position,
    string status)
  {
    // Both strings must be non-null because Equals and GetHashCode call methods on them.
    Precondition.Require(name);
    Precondition.Require(status);

    Id = id;
    Name = name;
    Position = position;
    Status = status;
  }

  public ProductInstanceId Id { get; }

  public string Name { get; }

  public Position3D Position { get; }

  public string Status { get; }

  public bool Equals(ProductInstanceVentilationConnectionBadRootData? other)
  {
    if(other is null)
    { return false; }

    // Same instance is equal without comparing members.
    if(ReferenceEquals(this, other))
    { return true; }

    // Ordinal comparison makes case count, so a Name of "Duct" and one of "duct" are not equal.
    return Id.Equals(other.Id)
           && Name.Equals(other.Name, comparisonType: StringComparison.Ordinal)
           && Position.Equals(other.Position)
           && Status.Equals(other.Status, comparisonType: StringComparison.Ordinal);
  }

  /// <summary>
  /// Type-checks and delegates to the typed Equals; null or an object of another type gives false.
  /// </summary>
  public override bool Equals(
    object? obj) => ReferenceEquals(this, obj) || obj is ProductInstanceVentilationConnectionBadRootData other && Equals(other);

  public override int GetHashCode()
  {
    // ReSharper disable NonReadonlyMemberInGetHashCode
    var hashCode = Name.GetHashCode(comparisonType: StringComparison.Ordinal);
    // Multiplying by 397 before each XOR makes member order matter, so swapping the Name and
    // Status values usually changes the hash.
    hashCode = hashCode * 397 ^ Position.GetHashCode();
    hashCode = hashCode * 397 ^ Status.GetHashCode(comparisonType: StringComparison.Ordinal);
    hashCode = hashCode * 397 ^ Id.GetHashCode();
    return hashCode;
    // ReSharper restore NonReadonlyMemberInGetHashCode
  }
}
