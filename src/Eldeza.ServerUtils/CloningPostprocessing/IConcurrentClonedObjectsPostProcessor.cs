/*
 * Declares one post-processing step over cloned objects, given cloning data, clone map and cloning
 * repository access.
 */
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ServerUtils.Cloning;

namespace Eldeza.ServerUtils.CloningPostprocessing;

interface IConcurrentClonedObjectsPostProcessor
{
	void PostProcess(CloningMultipleObjectsData cloningData, ICloneMap cloneMap, ICloningRepositoryAccess connection);
}
