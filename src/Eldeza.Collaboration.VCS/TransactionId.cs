using System;

namespace Eldeza.Collaboration.VCS
{
  /// <summary>
  /// Идентификатор транзакции
  /// </summary>
  public sealed class TransactionId : IEquatable<TransactionId>
  {
    /// <summary>
    /// Создаёт новый уникальный идентификатор транзакции
    /// </summary>
    public TransactionId()
      : this(Guid.NewGuid())
    {
    }

    /// <summary>
    /// Создаёт идентификатор транзакции с заданным значением
    /// </summary>
    public TransactionId(Guid value)
    {
      Value = value;
    }

    /// <summary>
    /// Значение идентификатора
    /// </summary>
    public Guid Value { get; }

    public bool Equals(TransactionId? other) => other is not null && Value == other.Value;

    public override bool Equals(object? obj) => Equals(obj as TransactionId);

    public override int GetHashCode() => Value.GetHashCode();

    public override string ToString() => Value.ToString();
  }
}
