/*
 * Adapts collections of flow and pressure pairs for the property page. It passes the creator
 * provider to the base converter, supplies a zero pair as the default for new elements, and wraps
 * each element in an editable collection object.
 */
#nullable enable

using Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;
using Eldeza.DataEnum;
using Eldeza.HVAC.ValueObjects;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects;

[CompositePropertyDescriptionConverterAttribute]
internal sealed class VolumetricFlowPressurePairValueCollectionPropertyDescriptionConverter: CollectionPropertyDescriptionConverterBase<VolumetricFlowPressurePair, VolumetricFlowPressurePairCollectionObject>
{
	/// <summary>
	/// The base constructor runs before this body, so the base receives the provider before the
	/// null check runs.
	/// </summary>
	public VolumetricFlowPressurePairValueCollectionPropertyDescriptionConverter(IConcurrentObjectDescriptionFromPropertiesCreatorProvider objectDescriptionCreatorProvider)
		: base(objectDescriptionCreatorProvider)
	{
		Guard.ThrowIf.Argument.IsNull(objectDescriptionCreatorProvider, "objectDescriptionCreatorProvider");
	}

	protected override VolumetricFlowPressurePair CreateDefaultCollectionElement()
	{
		// New rows start with zero flow and zero pressure, so both parts have a value from the
		// start.
		return new VolumetricFlowPressurePair(VolumetricFlow.Zero, Pressure.Zero);
	}

	protected override VolumetricFlowPressurePairCollectionObject CreateCollectionObjectWrapper(VolumetricFlowPressurePair collectionElement)
	{
		Guard.ThrowIf.Argument.IsNull(collectionElement, "collectionElement");
		// Each element gets its own wrapper. Edits replace the wrapper's pair, and the edited
		// result can be read back through GetValue.
		return new VolumetricFlowPressurePairCollectionObject(collectionElement);
	}
}
