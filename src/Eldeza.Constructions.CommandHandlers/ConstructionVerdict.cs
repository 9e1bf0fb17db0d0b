using Eldeza.CommonValueObjects.Structures;
using Eldeza.Functional;
using static Guard.ThrowIf;

namespace Eldeza.Constructions.CommandHandlers
{
    /// <summary>
    /// A strongly typed verdict of a bounded upward search for a construction.
    /// </summary>
    /// <typeparam name="TGroup"> A type of objects the verdicts are converted on.</typeparam>
    internal sealed class ConstructionVerdict<TGroup> where TGroup:class
    {
        /// <summary>
        /// The kind is the only state the query properties read.
        /// </summary>
        private readonly ConstructionVerdictKind _kind;
        /// <summary>
        /// Holds a group only for a verdict found in the source tree; the shared instances hold
        /// none.
        /// </summary>
        private readonly Optional<TGroup> _group;

        private ConstructionVerdict(ConstructionVerdictKind kind, Optional<TGroup> group)
        {
            _kind = kind;
            _group = group;
        }

        /// <summary>
        /// Constructs a verdict indicating that the construction is found in the source tree.
        /// </summary>
        /// <param name="group">A group of a construction being searched for.</param>
        internal static ConstructionVerdict<TGroup> FoundInSourceTree(TGroup group)
        {
            // A found verdict always carries its group, so a null group is rejected.
            Argument.IsNull(group, nameof(group));
            return new ConstructionVerdict<TGroup>(ConstructionVerdictKind.FoundInSourceTree, new Optional<TGroup>(group));
        }

        /// <summary>
        /// Constructs a verdict indicating that the construction is found in the copied tree.
        /// </summary>
        internal static ConstructionVerdict<TGroup> FoundInCopiedTree { get; } = new(ConstructionVerdictKind.FoundInCopiedTree, Optional<TGroup>.None);

        /// <summary>
        /// Constructs a verdict indicating that the construction is not found in the copied tree.
        /// </summary>
        internal static ConstructionVerdict<TGroup> NotFoundInCopiedTree { get; } = new(ConstructionVerdictKind.NotFoundInCopiedTree, Optional<TGroup>.None);

        /// <summary>
        /// Constructs a verdict indicating that the construction is not found in the source tree.
        /// </summary>
        internal static ConstructionVerdict<TGroup> NotFoundInSourceTree { get; } = new(ConstructionVerdictKind.NotFoundInSourceTree, Optional<TGroup>.None);

        /// <summary>
        /// Checks the kind of the verdict.
        /// </summary>
        internal bool IsFoundInCopiedTree => _kind == ConstructionVerdictKind.FoundInCopiedTree;

        /// <summary>
        /// Checks the kind of the verdict.
        /// </summary>
        internal bool IsNotFoundInCopiedTree => _kind == ConstructionVerdictKind.NotFoundInCopiedTree;

        /// <summary>
        /// Gets the group of a construction found in the source tree; the other verdicts hold none.
        /// </summary>
        internal bool TryGetGroup([System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out TGroup group) => _group.TryGetValue(out group);
    }
}
