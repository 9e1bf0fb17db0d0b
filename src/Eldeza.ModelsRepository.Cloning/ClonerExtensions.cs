/*
 * Adds a shorter RestoreOrCloneModel overload to ICloner for callers with no cloning parameters of
 * their own. It checks its arguments and then forwards to the full overload.
 */
using Eldeza.Cloning;
using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning;

public static class ClonerExtensions
{
    #region Methods

    public static ICloneMap RestoreOrCloneModel<TModel>(this ICloner cloner, ICloningRepositoryAccess destinationRepositoryConnection,
                                                        TModel sourceModel, bool forceGeneratingNewId)
        where TModel : class, IReadOnlyRepositoryRootObject
    {
        Guard.ThrowIf.Argument.IsNull(cloner, nameof(cloner));
        Guard.ThrowIf.Argument.IsNull(destinationRepositoryConnection, nameof(destinationRepositoryConnection));
        Guard.ThrowIf.Argument.IsNull(sourceModel, nameof(sourceModel));

        // A fresh CloningParameters is built on every call, so settings stored in one call's
        // parameters, such as a reimport strategy map, never carry over into another call.
        return cloner.RestoreOrCloneModel(destinationRepositoryConnection, sourceModel, forceGeneratingNewId,
                                          new CloningParameters());
    }

    #endregion
}
