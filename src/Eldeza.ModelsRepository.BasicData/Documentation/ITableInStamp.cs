/*
 * Describes a table placed in a stamp: the stamp it belongs to, its X and Y offsets and bottom
 * gap, its page flow, and the gap between pages. It also records how many parts the table splits
 * into and whether it overflows the frame. It has no PredefinedFamily attribute of its own;
 * ITableReferenceInStamp extends it and is registered under the TableInStamp name that these
 * properties use.
 */
using System;

using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
	public interface ITableInStamp: IMultipleFamilyFacade, IViewDocumentFamily, IDrawable
	{
		/// <summary>
		/// Typed as FamilyId but serialized as a RepositoryObjectId.
		/// </summary>
		[FamilyProperty("TableInStampStampId", "StampName", "TableInStamp")]
		[PropertySerializedType(typeof(RepositoryObjectId))]
		FamilyId StampId { get; }

		[FamilyProperty("TableInStampOffsetX", "TableOffsetX", "TableInStamp", PropertyEditMode.ReadOnly)]
		Distance OffsetX { get; }

		[FamilyProperty("TableInStampOffsetY", "TableOffsetY", "TableInStamp", PropertyEditMode.ReadOnly)]
		Distance OffsetY { get; }

		[FamilyProperty("TableInStampBottomGap", "TableBottomGap", "TableInStamp", PropertyEditMode.ReadOnly)]
		Distance BottomGap { get; }

		[FamilyProperty("TableInStampPagesFlow", "PagesFlow", "TableInStamp", PropertyEditMode.ReadOnly)]
		TablePagesFlow PagesFlow { get; }

		[FamilyProperty("TableInStampPagesGap", "PagesGap", "TableInStamp", PropertyEditMode.ReadOnly)]
		Distance PagesGap { get; }


		/// <summary>
		/// PartCount and OverflowsFrame pass no edit mode, unlike the layout properties above,
		/// which are all marked ReadOnly.
		/// </summary>
		[FamilyProperty("TableInStampPartCount", "TablePartCount", "TableInStamp")]
		Int32 PartCount { get; }

		[FamilyProperty("TableInStampOverflowsFrame", "TableOverflowsFrame", "TableInStamp")]
		Boolean OverflowsFrame { get; }
	}
}
