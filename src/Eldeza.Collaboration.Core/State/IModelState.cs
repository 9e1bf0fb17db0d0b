/*
 * Gives a read-only view of one model: its root object id and its objects, listed all at once or
 * looked up by id.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Core.State
{
    /// <summary>
    /// One model's objects and root, read only.
    /// </summary>
    public interface IModelState
    {
        ModelObjectId GetRootObject();

        IEnumerable<IObjectState> GetObjects();

        IObjectState GetObject(ModelObjectId objectId);

        /// <summary>
        /// Reports an absent object by returning false, where GetObject has no such outcome.
        /// </summary>
        bool TryGetObject(ModelObjectId objectId, [MaybeNullWhen(false)] out IObjectState objectState);
    }
}
