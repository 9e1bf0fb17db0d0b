using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// The current construction of a product mapping.
/// </summary>
public sealed class CurrentConstruction
{
    /// <summary>
    /// A construction instance that exists in the repository.
    /// </summary>
    public static CurrentConstruction Existing(ProductInstanceId id, string name)
    {
        // The name may be empty but must not be null, because a null name is what marks the other
        // states.
        Guard.ThrowIf.Argument.IsStructNotInitialized(id.IsValid, nameof(id));
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        return new (id, existingName: name, removedName: null);
    }

    /// <summary>
    /// A construction removed from the repository, with its name.
    /// </summary>
    public static CurrentConstruction Removed(ProductInstanceId id, string name)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(id.IsValid, nameof(id));
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        return new (id, existingName: null, removedName: name);
    }

    /// <summary>
    /// A removed construction whose name is not known.
    /// </summary>
    public static CurrentConstruction RemovedWithoutName(ProductInstanceId id)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(id.IsValid, nameof(id));
        // Both names are null, so both TryGet methods return false. That is the only way to
        // recognise this state.
        return new (id, existingName: null, removedName: null);
    }

    /// <summary>
    /// Identifier of the construction instance.
    /// </summary>
    public ProductInstanceId Id { get; }

    /// <summary>
    /// Gets the name of an existing construction.
    /// </summary>
    public bool TryGetExistingName([MaybeNullWhen(false)] out string name)
    {
        // Returns true only for instances made by Existing, since Removed and RemovedWithoutName
        // set _existingName to null.
        name = _existingName;
        return name is not null;
    }

    /// <summary>
    /// Gets the name of a removed construction whose name is known.
    /// </summary>
    public bool TryGetRemovedName([MaybeNullWhen(false)] out string name)
    {
        name = _removedName;
        return name is not null;
    }

    private readonly string _existingName;

    private readonly string _removedName;

    private CurrentConstruction(ProductInstanceId id, string existingName, string removedName)
    {
        Id = id;
        _existingName = existingName;
        _removedName = removedName;
    }
}
