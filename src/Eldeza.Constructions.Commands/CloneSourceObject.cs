using System.Diagnostics.CodeAnalysis;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.Commands
{
    /// <summary>
    /// Represents a selected clone source or its selected nested instance.
    /// </summary>
    public sealed class CloneSourceObject
    {
        /// <summary>
        /// None for a top-level source, or the selected instance nested inside SourceId.
        /// </summary>
        private readonly Optional<ProductInstanceId> _sourceNestedInstanceId;

        /// <summary>
        /// Private so that the two factories enforce the source/nested rules.
        /// </summary>
        private CloneSourceObject(ProductInstanceId sourceId, Optional<ProductInstanceId> sourceNestedInstanceId, string name)
        {
            // The source instance that the clone starts from.
            SourceId = sourceId;
            _sourceNestedInstanceId = sourceNestedInstanceId;
            Name = name;
        }

        /// <summary>
        /// Gets the clone source instance.
        /// </summary>
        public ProductInstanceId SourceId { get; }

        /// <summary>
        /// Gets the display name of the source or nested object.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the instance selected inside the source, when the object is one.
        /// </summary>
        public bool TryGetSourceNestedInstanceId(out ProductInstanceId sourceNestedInstanceId)
        {
            sourceNestedInstanceId = _sourceNestedInstanceId.ValueOrDefault(ProductInstanceId.Empty);
            return _sourceNestedInstanceId.HasValue;
        }

        /// <summary>
        /// Creates a source object.
        /// </summary>
        public static CloneSourceObject Source(ProductInstanceId sourceId, string sourceName)
        {
            // The source must be initialized and the name non-null.
            Guard.ThrowIf.Argument.IsStructNotInitialized(sourceId.IsValid, nameof(sourceId));
            Guard.ThrowIf.Argument.IsNull(sourceName, nameof(sourceName));
            // Creates a top-level source with no nested instance.
            return new(sourceId, Optional<ProductInstanceId>.None, sourceName);
        }

        /// <summary>
        /// Creates an object selected inside a clone source.
        /// </summary>
        public static CloneSourceObject NestedInSource(ProductInstanceId sourceId, ProductInstanceId sourceNestedInstanceId, string nestedObjectName)
        {
            // Both identifiers must be initialized before the nesting check.
            Guard.ThrowIf.Argument.IsStructNotInitialized(sourceId.IsValid, nameof(sourceId));
            Guard.ThrowIf.Argument.IsStructNotInitialized(sourceNestedInstanceId.IsValid, nameof(sourceNestedInstanceId));
            Guard.ThrowIf.Argument.IsNull(nestedObjectName, nameof(nestedObjectName));
            // Rejects a nested identifier that does not lie inside the given source.
            Guard.ThrowIf.Invariant.Failed(sourceNestedInstanceId.AsUntyped().IsInnerOf(sourceId.AsUntyped()), "The nested instance must be nested in the source");
            return new(sourceId, sourceNestedInstanceId, nestedObjectName);
        }
    }
}
