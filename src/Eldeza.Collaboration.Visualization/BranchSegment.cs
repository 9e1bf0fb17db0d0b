/*
 * Span of one branch between start and end positions, fixed once initialized.
 */
using Eldeza.Collaboration.VCS;

namespace Eldeza.Collaboration.Visualization;

public struct BranchSegment
{
	public BranchId BranchId { get; init; }
	public int StartPosition { get; init; }
	public int EndPosition { get; init; }
}
