/*
 * Text reporting its actual width and height, drawn into the interop world draw rather than this
 * library's.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities;

public interface IMText
{
	Distance ActualWidth();
	Distance ActualHeight();

	void WorldDraw(Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw worldDraw);
}
