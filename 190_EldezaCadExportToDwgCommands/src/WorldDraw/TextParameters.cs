namespace Eldeza.CadExportToDwg.Commands.WorldDraw;

/// <summary>
/// The text insertion point, the plane normal, the baseline direction and the text height.
/// </summary>
internal readonly record struct TextParameters(
	Position3D Position,
	Vector3 Normal,
	Vector3 Direction,
	Distance TextHeight);
