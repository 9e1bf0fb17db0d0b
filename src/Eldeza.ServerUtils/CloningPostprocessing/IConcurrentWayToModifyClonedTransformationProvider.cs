/*
 * Declares a provider that picks, from a property instance and clone map, one of three ways to
 * modify a cloned property.
 */
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.ServerUtils.CloningPostprocessing;

interface IConcurrentWayToModifyClonedTransformationProvider
{
    WayToModifyClonedProperty Provide(IReadOnlyPropertyInstance property, ICloneMap cloneMap);
}

enum WayToModifyClonedProperty
{
	SetConstant,
	KeepDependentValue,
	ClearDependentValueAndSetConstant
}
