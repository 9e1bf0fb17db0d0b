using System;

namespace Eldeza.CadViewEntities.DebugDrawing;

[Flags]
public enum WindingOrderForNormal
{
	/// <summary>
	/// Flags: Both is Clockwise | CounterClockwise.
	/// </summary>
	Clockwise = 0b01,
	CounterClockwise = 0b10,
	Both = 0b11
}
