/*
 * Provides shared equality and hash helpers for ICadCommand comparers: two nulls are equal, one
 * null is unequal, and otherwise Group and Name must match ordinally; the hash uses the same
 * group-times-397 XOR name formula as CadCommandDeclaration.
 */
using Prisarix.CadInterop.Commands;

namespace Eldeza.CadCommands.Implementation
{
    internal class CadCommandEqualityComparerBase
    {
        protected bool CadCommandEquals(ICadCommand? left, ICadCommand? right)
        {
            if (left is null && right is null)
            {
                return true;
            }

            if (left is null || right is null)
            {
                return false;
            }

            if (ReferenceEquals(left, right))
            {
                return true;
            }

            return string.Equals(left.Group, right.Group, StringComparison.Ordinal)
                   &&
                   string.Equals(left.Name, right.Name, StringComparison.Ordinal);
        }

        protected int CadCommandGetHashCode(ICadCommand command)
        {
            // The guard rejects a null command, so derived comparers must not hash null.
            Guard.ThrowIf.Argument.IsNull(command);

            return
                command.Group.GetHashCode(StringComparison.Ordinal) * 397
                ^
                command.Name.GetHashCode(StringComparison.Ordinal);
        }
    }
}
