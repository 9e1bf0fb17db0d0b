/*
 * Compares modal CAD commands by group, name and command type, and folds the type into the shared
 * group-and-name hash by multiplying by 397 again.
 */
using Prisarix.CadInterop.Commands;

namespace Eldeza.CadCommands.Implementation.Project
{
    internal sealed class ModalCadCommandEqualityComparer : CadCommandEqualityComparerBase, IEqualityComparer<ModalCadCommand>
    {
        public bool Equals(ModalCadCommand? left, ModalCadCommand? right)
        {
            if (left is null && right is null)
            {
                return true;
            }

            // The ! dereferences run only after CadCommandEquals has returned true, which requires
            // both commands to be non-null.
            return
                CadCommandEquals(left, right)
                &&
                left!.Type == right!.Type;
        }

        public int GetHashCode(ModalCadCommand command)
        {
            Guard.ThrowIf.Argument.IsNull(command);

            return
                CadCommandGetHashCode(command) * 397
                ^
                ((int)command.Type);
        }
    }
}
