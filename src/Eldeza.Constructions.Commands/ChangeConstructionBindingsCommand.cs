using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions.Commands
{
    /// <summary>
    /// Applies object-to-construction binding changes.
    /// </summary>
    public sealed class ChangeConstructionBindingsCommand : IFallibleRepositoryCommand<EmptyOutput>
    {
        /// <summary>
        /// Private so that instances come only from Builder, which keeps each object in at most one
        /// change.
        /// </summary>
        private ChangeConstructionBindingsCommand(ModelId hostProductId, ConstantList<ConstructionBindingChange> changes)
        {
            // The host product is taken from the builder without validation.
            HostProductId = hostProductId;
            Changes = changes;
        }

        /// <summary>
        /// Gets the command name.
        /// </summary>
        public string Name
            => Resources.Strings.ChangeConstructionBindingsCommand;
        /// <summary>
        /// Product that contains every changed object.
        /// </summary>
        public ModelId HostProductId { get; }
        /// <summary>
        /// Changes in the order they were added to the builder.
        /// </summary>
        public ConstantList<ConstructionBindingChange> Changes { get; }

        /// <summary>
        /// Accumulates binding changes for one host product.
        /// </summary>
        public sealed class Builder
        {
            /// <summary>
            /// Copied into each built command as its host product.
            /// </summary>
            private readonly ModelId _hostProductId;
            /// <summary>
            /// Tracks every object already used by an earlier change, across all changes.
            /// </summary>
            private readonly HashSet<ProductInstanceId> _changedObjectIds = new();
            /// <summary>
            /// Starts with zero capacity and grows as changes are added.
            /// </summary>
            private ConstantList<ConstructionBindingChange>.Builder _changes = ConstantList.CreateBuilder<ConstructionBindingChange>(0);

            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class.
            /// </summary>
            /// <param name="hostProductId">The product containing the changed objects.</param>
            public Builder(ModelId hostProductId)
            {
                _hostProductId = hostProductId;
            }

            /// <summary>
            /// Adds a change.
            /// </summary>
            public void Add(ConstructionBindingChange change)
            {
                // A null change throws before any object is recorded.
                Guard.ThrowIf.Argument.IsNull(change, nameof(change));
                // Objects are recorded one by one, so a duplicate found midway leaves earlier
                // objects of this change in the set even though the change is never added.
                foreach (var objectId in change.ObjectIds)
                    Guard.ThrowIf.Invariant.Failed(_changedObjectIds.Add(objectId), "Each object is changed only once");
                // Reached only when no object of this change was used by an earlier one.
                _changes.Add(change);
            }

            /// <summary>
            /// Builds the command.
            /// </summary>
            public ChangeConstructionBindingsCommand Build()
                => new(_hostProductId, _changes.MoveToConstant());
        }
    }
}
