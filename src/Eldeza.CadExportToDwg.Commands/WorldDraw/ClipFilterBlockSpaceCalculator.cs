/*
 * This part of the partial static class declares the arbitrary-axis threshold, 0.015625, which
 * equals exactly 1/64.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadExportToDwg.Commands.WorldDraw
{
	internal static partial class ClipFilterBlockSpaceCalculator
	{
		private const double ArbitraryAxisThreshold = 0.015625;
	}
}
