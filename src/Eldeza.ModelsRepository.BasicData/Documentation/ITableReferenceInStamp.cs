/*
 * Registers the TableInStamp family for a stamp table that points back to a source view. It adds
 * only SourceViewId to the table properties it inherits from ITableInStamp. The view id is
 * serialized as a RepositoryObjectId, the same way as the inherited StampId.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData.Tables;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
	[PredefinedFamily("4E93DB5E-4BDF-4B15-8BE9-E7A4068AB8AB", "TableInStamp")]
	[FacadeComparer(typeof(TableReferenceInStampEqualityComparer))]
	[FamilyWithLimitedAccessAttribute(FamilyAccessibility.NotAppendable)]
	public interface ITableReferenceInStamp : ITableInStamp
	{
		[FamilyProperty("TableInStampSourceViewObjectId", "SourceViewId", "TableInStamp")]
		[PropertySerializedType(typeof(RepositoryObjectId))]
		ViewId SourceViewId { get; }
	}
}
