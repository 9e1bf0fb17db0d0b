using Eldeza.CadViewEntities;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadViewDocuments.Stamps;

internal sealed partial record StampWithPartSheets
{
	/// <summary>
	/// Reads the inner frame of each part's sheet, in the parts' order. A part whose frame cannot be read keeps its
	/// sheet on the frame of <paramref name="defaultPartPage"/> (the stamp's inner frame).
	/// </summary>
	private ConstantList<PartPage> ReadPartPages(
		ITableInStampSheetCutting cutting, CadController cadController, PartPage defaultPartPage)
	{
		var pages = ConstantList.CreateBuilder<PartPage>(_parts.Count);

		foreach (PartSheet part in _parts)
		{
			pages.Add(cutting.TryReadInnerFrame(cadController, part.Format.FrameFormat, out InnerFrame frame)
				? new PartPage(part, frame)
				: new PartPage(part, defaultPartPage.Frame));
		}

		return pages.MoveToConstant();
	}
}
