using System;

namespace Eldeza.Collaboration.VCS
{
  /// <summary>
  /// Идентификатор ветки
  /// </summary>
  public sealed class BranchId : IEquatable<BranchId>
  {
    /// <summary>
    /// Создаёт новый уникальный идентификатор ветки
    /// </summary>
    public BranchId()
      : this(Guid.NewGuid())
    {
    }

    /// <summary>
    /// Создаёт идентификатор ветки с заданным значением
    /// </summary>
    public BranchId(Guid value)
    {
      Value = value;
    }

    /// <summary>
    /// Значение идентификатора
    /// </summary>
    public Guid Value { get; }

    public bool Equals(BranchId? other) => other is not null && Value == other.Value;

    public override bool Equals(object? obj) => Equals(obj as BranchId);

    public override int GetHashCode() => Value.GetHashCode();

    public override string ToString() => Value.ToString();
  }
}
