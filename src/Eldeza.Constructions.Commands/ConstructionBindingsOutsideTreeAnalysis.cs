using System.Diagnostics.CodeAnalysis;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions.Commands
{
    /// <summary>
    /// Contains analysis of construction bindings of objects when the destination product has no construction tree.
    /// </summary>
    public sealed class ConstructionBindingsOutsideTreeAnalysis
    {
        /// <summary>
        /// True only when the public constructor is used; WithoutTree leaves it false.
        /// </summary>
        private readonly bool _hasTree;
        /// <summary>
        /// Keeps its default value when the public constructor is used.
        /// </summary>
        private readonly ConstructionTreeAbsence _treeAbsence;

        /// <summary>
        /// Builds a result for a product that has a tree; TryGetTreeAbsence then returns false.
        /// </summary>
        public ConstructionBindingsOutsideTreeAnalysis(ConstantList<ConstructionBindingOutsideTreeGroup> groups, ConstantList<ConstructionCandidate> bindingCandidates)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(groups.IsValid, nameof(groups));
            Guard.ThrowIf.Argument.IsStructNotInitialized(bindingCandidates.IsValid, nameof(bindingCandidates));
            // Set so that TryGetTreeAbsence reports that no absence reason applies.
            _hasTree = true;
            Groups = groups;
            BindingCandidates = bindingCandidates;
        }

        /// <summary>
        /// The no-tree path; reached only through WithoutTree.
        /// </summary>
        private ConstructionBindingsOutsideTreeAnalysis(ConstructionTreeAbsence treeAbsence)
        {
            _treeAbsence = treeAbsence;
            // Empty lists rather than uninitialized ones, so callers can enumerate them without a
            // check.
            Groups = ConstantList<ConstructionBindingOutsideTreeGroup>.Empty;
            BindingCandidates = ConstantList<ConstructionCandidate>.Empty;
        }

        /// <summary>
        /// Gets bound objects grouped by construction.
        /// </summary>
        public ConstantList<ConstructionBindingOutsideTreeGroup> Groups { get; }

        /// <summary>
        /// Gets constructions that can be selected when new binding context is created.
        /// </summary>
        public ConstantList<ConstructionCandidate> BindingCandidates { get; }

        /// <summary>
        /// Creates an explicit no-tree result.
        /// </summary>
        public static ConstructionBindingsOutsideTreeAnalysis WithoutTree(ConstructionTreeAbsence treeAbsence)
            => new(treeAbsence);

        /// <summary>
        /// Gets why the construction tree is absent.
        /// </summary>
        /// <param name="treeAbsence">When the method succeeds, contains why the construction tree is absent.</param>
        /// <returns><c>true</c> when the construction tree is absent; otherwise, <c>false</c>.</returns>
        public bool TryGetTreeAbsence(out ConstructionTreeAbsence treeAbsence)
        {
            // The out value is assigned even when a tree exists.
            treeAbsence = _treeAbsence;
            // True only for results built by WithoutTree.
            return !_hasTree;
        }
    }
}
