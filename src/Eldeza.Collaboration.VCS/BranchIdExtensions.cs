namespace Eldeza.Collaboration.VCS;

/// <summary>
/// Values derived from a branch id.
/// </summary>
public static class BranchIdExtensions
{
    extension(BranchId branchId)
    {
        /// <summary>
        /// A number that stays the same for the id in every session: a Guid's hash is computed from its
        /// value alone.
        /// </summary>
        public int PersistInt => branchId.Value.GetHashCode();
    }
}
