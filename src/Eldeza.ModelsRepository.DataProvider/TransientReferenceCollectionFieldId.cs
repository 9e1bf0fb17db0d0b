/*
 * A sealed field identifier whose operators, Equals and hash all compare the wrapped string
 * ordinally. Two instances built from the same text are therefore interchangeable, including as
 * dictionary keys.
 */
using System;
using System.ComponentModel;

namespace Eldeza.ModelsRepository.DataProvider;

public sealed class TransientReferenceCollectionFieldId : TransientDataFieldId, IEquatable<TransientReferenceCollectionFieldId>
{
    public TransientReferenceCollectionFieldId([Localizable(false)] string fieldId)
        : base(fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);
    }

    public static bool operator ==(TransientReferenceCollectionFieldId left, TransientReferenceCollectionFieldId right)
    {
        if (left is null || right is null)
        {
            // Returns true only when both sides are null; a single null side gives false.
            return left is null == right is null;
        }

        return string.Equals(left.FieldId, right.FieldId, StringComparison.Ordinal);
    }
    public static bool operator !=(TransientReferenceCollectionFieldId left, TransientReferenceCollectionFieldId right) =>
        !(left == right);

    public bool Equals(TransientReferenceCollectionFieldId? other)
    {
        // The != here is the overloaded operator, which reports a null other as unequal.
        return other != null && string.Equals(FieldId, other.FieldId, StringComparison.Ordinal);
    }

    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        return obj is TransientReferenceCollectionFieldId t && Equals(t);
    }

    /// <summary>
    /// Ordinal hashing agrees with the ordinal comparison in Equals, so equal ids hash alike.
    /// </summary>
    public override int GetHashCode() => FieldId.GetHashCode(StringComparison.Ordinal);
}
