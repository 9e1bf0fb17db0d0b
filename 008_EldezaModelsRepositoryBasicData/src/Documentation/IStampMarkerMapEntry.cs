using System;

using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
	/// <summary>
	/// One entry links a stamp marker number to the data field whose value fills it.
	/// </summary>
	[PredefinedFamily(Id = "B8B078BF-3443-4CC3-86EA-6533C28A238A", FriendlyCodeName = "StampMarkerMapEntry")]
	[FacadeComparer(typeof(StampMarkerMapEntryEqualityComparer))]
	[FamilyWithLimitedAccessAttribute(FamilyAccessibility.PublicRead)]
	public interface IStampMarkerMapEntry : IMultipleFamilyFacade
	{
		/// <summary>
		/// Matched against IStampTemplateMarkerCell.MarkerNumber to find the cell the value goes
		/// into.
		/// </summary>
		[FamilyProperty(PropertyName = "MarkerNumber",
						FriendlyCodeName = "StampMarkerNumber",
						MonolithTypeName = "StampMarkerMapEntry")]
		Int32 MarkerNumber { get; }

		/// <summary>
		/// Says which source object the field is read from.
		/// </summary>
		[FamilyProperty(PropertyName = "Owner",
						FriendlyCodeName = "StampMarkerSource",
						MonolithTypeName = "StampMarkerMapEntry")]
		StampMarkerOwner Owner { get; }

		[FamilyProperty(PropertyName = "FieldId",
						FriendlyCodeName = "StampMarkerFieldId",
						MonolithTypeName = "StampMarkerMapEntry")]
		DataValueFieldId FieldId { get; }
	}
}
