/*
 * Identifies a CAD command by its group and name so it can key dictionaries: two declarations are
 * equal when both strings match ordinally, so the comparison is case-sensitive, and the hash is
 * built from the same two strings so equal declarations hash alike.
 */
namespace Eldeza.CadCommands.Implementation
{
    internal sealed class CadCommandDeclaration : IEquatable<CadCommandDeclaration>
    {
        private readonly string _group;
        private readonly string _name;

        internal CadCommandDeclaration(string group, string name)
        {
            Guard.ThrowIf.Argument.IsNull(group);
            Guard.ThrowIf.Argument.IsNull(name);

            _group = group;
            _name = name;
        }

        public bool Equals(CadCommandDeclaration? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return string.Equals(_group, other._group, StringComparison.Ordinal)
                   &&
                   string.Equals(_name, other._name, StringComparison.Ordinal);
        }

        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is CadCommandDeclaration castedObject && Equals(castedObject);
        }

        /// <summary>
        /// Multiplying the group hash by 397 before the XOR means that swapping group and name, say
        /// "A"/"B" versus "B"/"A", usually yields different hashes.
        /// </summary>
        public override int GetHashCode() =>
            _group.GetHashCode(StringComparison.Ordinal) * 397
            ^
            _name.GetHashCode(StringComparison.Ordinal);
    }
}
