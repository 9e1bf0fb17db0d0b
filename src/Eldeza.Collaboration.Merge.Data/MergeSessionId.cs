/*
 * A value identity for a merge session that wraps an int. Only code in the same assembly can
 * create one. It compares and hashes by that int, and ToString gives the bare number.
 */
namespace Eldeza.Collaboration.Merge.Data;

public readonly struct MergeSessionId : IEquatable<MergeSessionId>
{
	readonly int _id;

	internal MergeSessionId(int id)
		=> _id = id;

	public bool Equals(MergeSessionId other)
		=> _id.Equals(other._id);

	public override bool Equals(object? obj)
		=> obj is not null && obj is MergeSessionId && Equals((MergeSessionId)obj);

	public override int GetHashCode()
		=> _id.GetHashCode();

	public static bool operator ==(MergeSessionId left, MergeSessionId right)
		=> left.Equals(right);

	public static bool operator !=(MergeSessionId left, MergeSessionId right)
		=> !(left == right);

	public override string ToString()
		=> _id.ToString();
}
