/*
 * Public contract for cloning object data for a traversal node and clone pair under a session and
 * parameters, and for cloning instance values on their own.
 */
using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.Cloning.ReferenceTraverser;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

public interface IRepositoryObjectDataCloner {
    void CloneData(
        ITraverseNode node,
        ClonePair clonePair,
        ICloningSession cloningSession,
        CloningParameters cloningParameters);

    void CloneInstanceValues(ClonePair clonePair, ICloningSession cloningSession);

    void CloneInstanceValues(
        InstanceValuesToClone instanceValuesToClone,
        ICloningSession cloningSession);
}
