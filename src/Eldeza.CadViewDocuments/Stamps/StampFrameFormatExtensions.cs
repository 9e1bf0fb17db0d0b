/*
 * Turns a StampFrameFormat into the constant block name of its frame in the template.
 */
using System.ComponentModel;

using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// The returned strings are identifiers looked up by name, not display text, so they must not be
/// translated.
/// </summary>
[Localizable(false)]
internal static class StampFrameFormatExtensions
{
    /// <summary>
    /// Sheet formats give FRAME_, the sheet size and the orientation, so A4Landscape gives
    /// FRAME_A4_LANDSCAPE. Multiple formats give FRAME_ and the upper-cased code, so A3x5 gives
    /// FRAME_A3X5. Any value without an arm, including an integer cast to the enum, throws
    /// ArgumentOutOfRangeException. A new format needs both its own arm here and a block with that
    /// exact name in the template.
    /// </summary>
    public static string ToTemplateBlockName(this StampFrameFormat frameFormat)
        => frameFormat switch
        {
            StampFrameFormat.A4Portrait => "FRAME_A4_PORTRAIT",
            StampFrameFormat.A4Landscape => "FRAME_A4_LANDSCAPE",
            StampFrameFormat.A3Portrait => "FRAME_A3_PORTRAIT",
            StampFrameFormat.A3Landscape => "FRAME_A3_LANDSCAPE",
            StampFrameFormat.A2Portrait => "FRAME_A2_PORTRAIT",
            StampFrameFormat.A2Landscape => "FRAME_A2_LANDSCAPE",
            StampFrameFormat.A1Portrait => "FRAME_A1_PORTRAIT",
            StampFrameFormat.A1Landscape => "FRAME_A1_LANDSCAPE",
            StampFrameFormat.A0Portrait => "FRAME_A0_PORTRAIT",
            StampFrameFormat.A0Landscape => "FRAME_A0_LANDSCAPE",

            StampFrameFormat.A4x3 => "FRAME_A4X3",
            StampFrameFormat.A4x4 => "FRAME_A4X4",
            StampFrameFormat.A4x5 => "FRAME_A4X5",
            StampFrameFormat.A4x6 => "FRAME_A4X6",
            StampFrameFormat.A4x7 => "FRAME_A4X7",
            StampFrameFormat.A4x8 => "FRAME_A4X8",
            StampFrameFormat.A4x9 => "FRAME_A4X9",
            StampFrameFormat.A3x3 => "FRAME_A3X3",
            StampFrameFormat.A3x4 => "FRAME_A3X4",
            StampFrameFormat.A3x5 => "FRAME_A3X5",
            StampFrameFormat.A3x6 => "FRAME_A3X6",
            StampFrameFormat.A3x7 => "FRAME_A3X7",
            StampFrameFormat.A2x3 => "FRAME_A2X3",
            StampFrameFormat.A2x4 => "FRAME_A2X4",
            StampFrameFormat.A2x5 => "FRAME_A2X5",
            StampFrameFormat.A1x3 => "FRAME_A1X3",
            StampFrameFormat.A1x4 => "FRAME_A1X4",
            StampFrameFormat.A0x2 => "FRAME_A0X2",
            StampFrameFormat.A0x3 => "FRAME_A0X3",

            _ => throw new ArgumentOutOfRangeException(nameof(frameFormat), frameFormat, message: null)
        };
}
