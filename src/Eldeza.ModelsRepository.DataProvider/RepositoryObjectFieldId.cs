/*
 * Identifies one data field on one repository object; both parts are required non-null and
 * together define equality, hashing and the text form.
 */
using System;
using System.ComponentModel;

namespace Eldeza.ModelsRepository.DataProvider;

public sealed class RepositoryObjectFieldId : IEquatable<RepositoryObjectFieldId>
{
    public RepositoryObjectId RepositoryObjectId { get; }
    public DataValueFieldId DataFieldId { get; }

    public RepositoryObjectFieldId(RepositoryObjectId repositoryObjectId, DataValueFieldId dataFieldId)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryObjectId, nameof(repositoryObjectId));
        Guard.ThrowIf.Argument.IsNull(dataFieldId, nameof(dataFieldId));

        RepositoryObjectId = repositoryObjectId;
        DataFieldId = dataFieldId;
    }

    public bool Equals(RepositoryObjectFieldId? other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;

        return RepositoryObjectId.Equals(other.RepositoryObjectId) &&
               DataFieldId.Equals(other.DataFieldId);
    }

    public override bool Equals(object? obj) => obj != null 
                                                && (ReferenceEquals(this, obj) 
                                                    || obj is RepositoryObjectFieldId field && Equals(field));

    /// <summary>
    /// Multiplication binds tighter than XOR, so this is (object hash × 397) XOR field hash,
    /// wrapping on overflow in the default unchecked context.
    /// </summary>
    public override int GetHashCode() => RepositoryObjectId.GetHashCode() * 397 ^ DataFieldId.GetHashCode();

    /// <summary>
    /// The text form is the field id, a colon and the object id in parentheses, for example "(F:
    /// O)".
    /// </summary>
    [Localizable(false)]
    public override string ToString() => $"({DataFieldId}: {RepositoryObjectId})";
}
