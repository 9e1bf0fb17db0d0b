using Eldeza.HVAC.ValueObjects;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.EquipmentConnectionPoints;

/// <summary>
/// Точка подключения оборудования: её тег и положение.
/// </summary>
/// <param name="Tag">Тег точки подключения.</param>
/// <param name="Position">Положение точки.</param>
public readonly record struct EquipmentConnectionPoint(ConnectionPointTag Tag, Position3D Position);
