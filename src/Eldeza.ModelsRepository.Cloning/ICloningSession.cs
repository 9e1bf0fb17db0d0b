using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning;

/// <summary>
/// One cloning pass into a destination repository: the copies made so far and the translations
/// of source objects that already stand in the destination.
/// </summary>
public interface ICloningSession
{
    ICloneMap CloneMap { get; }

    IRepositoryRootObject RestoreOrCloneRootObject(IReadOnlyRepositoryRootObject sourceModel);

    IRepositoryRootObject CloneRootObject(IReadOnlyRepositoryRootObject sourceModel);

    IReadWriteRepositoryObject CloneObject(IReadWriteRepositoryRootObject destinationOwnerRoot, IReadOnlyRepositoryObject sourceObject);

    void AppendClonedPair(IReadOnlyRepositoryObject sourceObject, IReadWriteRepositoryObject clonedObject);

    void AppendTranslatedPair(IReadOnlyRepositoryObject sourceObject, IReadWriteRepositoryObject clonedObject);

    bool TryGetTranslatedRootObject(IReadOnlyRepositoryRootObject sourceRootObject,
                                    [MaybeNullWhen(false)] out IReadWriteRepositoryRootObject translatedRootObject);

    bool TryGetTranslatedObject(IReadOnlyRepositoryObject sourceObject, [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject);
}
