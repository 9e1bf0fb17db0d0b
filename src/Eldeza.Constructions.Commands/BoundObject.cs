using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.Commands
{
    /// <summary>
    /// Represents an object bound to a construction.
    /// </summary>
    public sealed class BoundObject
    {
        /// <summary>
        /// The name may be an empty string but not null.
        /// </summary>
        public BoundObject(ProductInstanceId id, string name)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(id.IsValid, nameof(id));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            Id = id;
            Name = name;
        }

        /// <summary>
        /// Gets the identifier of the object.
        /// </summary>
        public ProductInstanceId Id { get; }

        /// <summary>
        /// Gets the display name of the object.
        /// </summary>
        public string Name { get; }
    }
}
