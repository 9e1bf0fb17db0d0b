using System;
using System.ComponentModel;
using Prisarix.Scaffolding;
using Guard;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Structure containing repository object id and name of the object.
/// </summary>
[Localizable(false)]
public sealed class RepositoryObjectIdSuggestion : IEquatable<RepositoryObjectIdSuggestion>
{
    /// <summary>
    /// Create <see cref="RepositoryObjectIdSuggestion"/>.
    /// </summary>
    /// <param name="repositoryObjectId">Repository object id value.</param>
    /// <param name="name">Name of the object.</param>
    public RepositoryObjectIdSuggestion(RepositoryObjectId repositoryObjectId, string name)
    {
        // Both arguments are required because Equals and GetHashCode use them without null checks.
        Guard.ThrowIf.Argument.IsNull(repositoryObjectId);
        Guard.ThrowIf.Argument.IsNull(name);

        RepositoryObjectId = repositoryObjectId;
        Name = name;
    }

    /// <summary>
    /// Repository object id value.
    /// </summary>
    public RepositoryObjectId RepositoryObjectId { get; }

    /// <summary>
    /// Object name.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Shows the name, then the formatted id in parentheses.
    /// </summary>
    public override string ToString() => $"{Name} ({RepositoryObjectId})";

    public bool Equals(RepositoryObjectIdSuggestion? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;

        // Instances are equal only when both the id and the name match, with the name compared
        // ordinally and case-sensitively.
        return RepositoryObjectId.Equals(other.RepositoryObjectId)
            && Name.Equals(other.Name, StringComparison.Ordinal);
    }

    public override bool Equals(object? obj) => ReferenceEquals(this, obj) || obj is RepositoryObjectIdSuggestion castedObj && Equals(castedObj);

    /// <summary>
    /// The hash uses the same ordinal comparison as Equals, so equal instances hash alike.
    /// </summary>
    public override int GetHashCode() => EqualityRoutine.HashCombine(RepositoryObjectId.GetHashCode(), Name.GetHashCode(StringComparison.Ordinal));
}
