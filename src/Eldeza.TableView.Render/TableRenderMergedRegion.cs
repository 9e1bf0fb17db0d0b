namespace Eldeza.TableView.Render
{
	/// <summary>
	/// Represents a region within a section that is part of a merged area.
	/// </summary>
	/// <param name="Left">The left column of the region.</param>
	/// <param name="Top">The top row of the region.</param>
	/// <param name="Right">The right column of the region.</param>
	/// <param name="Bottom">The bottom row of the region.</param>
	public readonly record struct TableRenderMergedRegion(int Left, int Top, int Right, int Bottom);
}
