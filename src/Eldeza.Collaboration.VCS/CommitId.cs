using System;

namespace Eldeza.Collaboration.VCS
{
  /// <summary>
  /// Идентификатор коммита
  /// </summary>
  public sealed class CommitId : IEquatable<CommitId>
  {
    /// <summary>
    /// Создаёт новый уникальный идентификатор коммита
    /// </summary>
    public CommitId()
      : this(Guid.NewGuid())
    {
    }

    /// <summary>
    /// Создаёт идентификатор коммита с заданным значением
    /// </summary>
    public CommitId(Guid value)
    {
      Value = value;
    }

    /// <summary>
    /// Идентификатор пустого коммита, с которого начинается история проекта
    /// </summary>
    public static CommitId EmptyId { get; } = new CommitId(Guid.Empty);

    /// <summary>
    /// Значение идентификатора
    /// </summary>
    public Guid Value { get; }

    public bool Equals(CommitId? other) => other is not null && Value == other.Value;

    public override bool Equals(object? obj) => Equals(obj as CommitId);

    public override int GetHashCode() => Value.GetHashCode();

    public override string ToString() => Value.ToString();

    /// <summary>
    /// Идентификаторы равны по значению (прочитанный из файла пустой коммит равен <see cref="EmptyId"/>)
    /// </summary>
    public static bool operator ==(CommitId? left, CommitId? right) => Equals(left, right);

    /// <summary>
    /// Идентификаторы различны по значению
    /// </summary>
    public static bool operator !=(CommitId? left, CommitId? right) => !Equals(left, right);
  }
}
