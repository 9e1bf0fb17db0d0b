/*
 * Records one source object together with its read-write counterpart in the destination, and how
 * that counterpart was obtained. Both objects are required, and the constructor throws on null for
 * either; the kind is kept private and exposed only through WasCloned.
 */
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning;

public sealed class ClonePair
{
    #region Constructors and destructors

    public ClonePair(IReadOnlyRepositoryObject sourceObject, IReadWriteRepositoryObject clonedObject,
                     CloneObjectType cloneObjectType)
    {
        Guard.ThrowIf.Argument.IsNull(clonedObject, nameof(clonedObject));
        Guard.ThrowIf.Argument.IsNull(sourceObject, nameof(sourceObject));

        SourceObject = sourceObject;
        ClonedObject = clonedObject;
        _cloneObjectType = cloneObjectType;
    }

    #endregion

    #region Fields

    private readonly CloneObjectType _cloneObjectType;

    #endregion

    #region Properties

    public IReadOnlyRepositoryObject SourceObject { get; }
    public IReadWriteRepositoryObject ClonedObject { get; }

    /// <summary>
    /// True only for ClonedObject, so a pair built with TranslatedObject reports false here.
    /// </summary>
    public bool WasCloned => _cloneObjectType == CloneObjectType.ClonedObject;

    #endregion
}
