using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// A sheet format the title stamp knows: its frame and the nominal size of its table.
/// </summary>
/// <param name="FrameFormat">The frame format.</param>
/// <param name="TitleBlock">The nominal size of the sheet's table.</param>
internal readonly record struct StampSheetFormat(StampFrameFormat FrameFormat, StampAreaSize TitleBlock);
