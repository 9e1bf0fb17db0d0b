/*
 * Declares the entry points for copying repository content through a destination connection. It
 * can clone objects into an existing model or restore or clone a whole model, and it can look up
 * what a source model or object became in the destination. Every cloning call returns an
 * ICloneMap, and the Try lookups return false when they give nothing.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.Cloning;

/// <summary>
/// Copies models and objects with everything they reference from one repository into another.
/// </summary>
public interface ICloner
{
    /// <summary>
    /// Clones into a destination model the caller already holds, rather than creating one.
    /// </summary>
    ICloneMap CloneToModel<TObject>(ICloningRepositoryAccess destinationRepositoryConnection,
                                    IReadWriteRepositoryRootObject destinationModel, ConstantList<TObject> sourceObjects)
        where TObject : class, IReadOnlyRepositoryObject;

    /// <summary>
    /// Same as the overload above, plus extra instance values to clone along with the objects.
    /// </summary>
    ICloneMap CloneToModel<TObject>(ICloningRepositoryAccess destinationRepositoryConnection,
                                    IReadWriteRepositoryRootObject destinationModel, ConstantList<TObject> sourceObjects,
                                    ConstantList<InstanceValuesToClone> additionalSourceInstanceValuesToClone)
        where TObject : class, IReadOnlyRepositoryObject;

    /// <summary>
    /// Unlike CloneModel, takes a forceGeneratingNewId flag alongside the CloningParameters.
    /// </summary>
    ICloneMap RestoreOrCloneModel<TModel>(ICloningRepositoryAccess destinationRepositoryConnection, TModel sourceModel,
                                          bool forceGeneratingNewId, CloningParameters cloningParameters)
        where TModel : class, IReadOnlyRepositoryRootObject;

    ICloneMap CloneModel<TModel>(ICloningRepositoryAccess destinationRepositoryConnection, TModel sourceModel,
                                 CloningParameters cloningParameters)
        where TModel : class, IReadOnlyRepositoryRootObject;

    /// <summary>
    /// Needs the full cloning access, while TryGetTranslatedObject needs only read access;
    /// translatedModel may be null only when false is returned.
    /// </summary>
    bool TryTranslateModel<TModel>(ICloningRepositoryAccess destinationRepositoryConnection, TModel sourceModel,
                                   [MaybeNullWhen(false)] out TModel translatedModel)
        where TModel : class, IReadOnlyRepositoryRootObject;

    bool TryGetTranslatedObject(ICloningRepositoryReadAccess destinationRepositoryConnection, IReadOnlyRepositoryObject sourceObject,
                                [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject);
}
