using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Constructions
{
    /// <summary>
    /// Materializes construction traversal while retaining the seed instance references.
    /// </summary>
    internal readonly struct TreeBuildingSubtreeVisitor : IConstructionSubtreeVisitor
    {
        /// <summary>
        /// Builder state lives inside a readonly struct, so copies of the visitor share the same
        /// builder reference.
        /// </summary>
        private readonly ConstructionTree.Builder _treeBuilder;
        /// <summary>
        /// Creates a subtree visitor with an empty tree builder.
        /// </summary>
        public TreeBuildingSubtreeVisitor()
        {
            // An explicit parameterless struct constructor, available in C# 10 on .NET 6;
            // default(TreeBuildingSubtreeVisitor) skips it and leaves the builder null.
            _treeBuilder = ConstructionTree.CreateBuilder();
        }
        /// <summary>
        /// Adds the subtree root.
        /// </summary>
        /// <param name="construction">Construction bound at the subtree root.</param>
        public void VisitRoot(IReadOnlyProductInstance construction)
        {
            Guard.ThrowIf.Argument.IsNull(construction);
            // The root has to be added before any VisitChild call, because children are attached
            // by the parent's enumeration number.
            _treeBuilder.AddRoot(construction);
        }
        /// <summary>
        /// Adds a child by source parent number.
        /// </summary>
        /// <param name="construction">Construction bound in the subtree.</param>
        /// <param name="parentNumber">Source enumeration number of the parent.</param>
        public void VisitChild(IReadOnlyProductInstance construction, int parentNumber)
        {
            Guard.ThrowIf.Argument.IsNull(construction);
            // parentNumber is the source enumeration number, passed through unchanged, so the
            // builder must number nodes in the same order the traversal produces them.
            _treeBuilder.AddChild(parentNumber, construction);
        }
        /// <summary>
        /// Converts the builder into an immutable construction tree.
        /// </summary>
        /// <returns>The materialized construction tree.</returns>
        public ConstructionTree MoveToTree()
        {
            // After the move, the builder should not be used again.
            return _treeBuilder.MoveToTree();
        }
    }
}
