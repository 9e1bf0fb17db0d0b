/*
 * Groups the position, normal, direction and height used to place text. Being a record struct, it
 * compares by value.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
namespace Eldeza.CadExportToDwg.Commands.WorldDraw;

internal readonly record struct TextParameters(
	Position3D Position,
	Vector3 Normal,
	Vector3 Direction,
	Distance TextHeight);
