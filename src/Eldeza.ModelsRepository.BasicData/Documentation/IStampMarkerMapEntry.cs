/*
 * Declares a predefined family entry that links a stamp marker number to a StampMarkerOwner and a
 * DataValueFieldId. Its MarkerNumber uses the same StampMarkerNumber resource key as the marker
 * number in IStampTemplateMarkerCell.
 */
using System;

using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
	[PredefinedFamily("B8B078BF-3443-4CC3-86EA-6533C28A238A", "StampMarkerMapEntry")]
	[FacadeComparer(typeof(StampMarkerMapEntryEqualityComparer))]
	[FamilyWithLimitedAccessAttribute(FamilyAccessibility.NotAppendable)]
	public interface IStampMarkerMapEntry : IPredefinedFamilyFacade, IMultipleFamilyFacade
	{
		[FamilyProperty("MarkerNumber", "StampMarkerNumber", "StampMarkerMapEntry")]
		Int32 MarkerNumber { get; }

		[FamilyProperty("Owner", "StampMarkerSource", "StampMarkerMapEntry")]
		StampMarkerOwner Owner { get; }

		[FamilyProperty("FieldId", "StampMarkerFieldId", "StampMarkerMapEntry")]
		DataValueFieldId FieldId { get; }
	}
}
