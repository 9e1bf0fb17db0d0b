/*
 * Declares a controller that synchronizes custom family data against a constant set of description
 * ids.
 */
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    public interface IConcurrentCustomFamilyDataController
    {
        void SynchronizeData(
            ConstantSet<InstanceId> customFamilyDescriptionIds);
    }
}
