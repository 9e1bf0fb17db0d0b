/*
 * A value identity for a merge conflict that wraps an int. Only code in the same assembly can
 * create one. Equality, hashing and the == and != operators all compare just that int.
 */
namespace Eldeza.Collaboration.Merge.Data;

public readonly struct MergeConflictId : IEquatable<MergeConflictId>
{
	readonly int _id;

	internal MergeConflictId(int id)
		=> _id = id;

	public bool Equals(MergeConflictId other)
		=> _id == other._id;

	public override bool Equals(object? obj)
		=> obj is MergeConflictId && Equals((MergeConflictId)obj);

	public override int GetHashCode()
		=> _id;

	public static bool operator ==(MergeConflictId left, MergeConflictId right)
		=> left.Equals(right);

	public static bool operator !=(MergeConflictId left, MergeConflictId right)
		=> !(left == right);
}
