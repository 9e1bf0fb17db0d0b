using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Core.State
{
    /// <summary>
    /// One model's objects and root, as operations change them.
    /// </summary>
    internal interface IModelStateInternal : IModelState
    {
        StateChangeRevert SetRootObjectId(ModelObjectId objectId);

        StateChangeRevert CreateObject(ModelObjectId objectId, DataTypeId dataType);

        IObjectStateInternal GetModifiableObject(ModelObjectId objectId);
    }
}
