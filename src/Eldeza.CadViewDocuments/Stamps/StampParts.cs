/*
 * Pairs a frame block id with the stamp's table parts. Empty pairs a null id with an empty list.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadViewDocuments.Stamps;

public sealed class StampParts
{
	public StampParts(ObjectId frameBlockId,
		ConstantList<StampTablePart> tables)
	{
		// A default ConstantList struct, where IsValid is false, is rejected.
		Guard.ThrowIf.Argument.IsStructNotInitialized(tables.IsValid);

		this.FrameBlockId = frameBlockId;
		this.Tables = tables;
	}

	public ObjectId FrameBlockId { get; }

	public ConstantList<StampTablePart> Tables { get; }

	public static readonly StampParts Empty = new StampParts(
		ObjectId.Null,
		ConstantList<StampTablePart>.Empty);
}
