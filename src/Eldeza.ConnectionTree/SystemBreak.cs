using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ConnectionTree;

/// <summary>
/// Графическое представление разрыва в системе.
/// </summary>
/// <param name="Name">Имя системы, внутри которого находится разрыв.</param>
/// <param name="BreakPosition">Позиция разрыва.</param>
public readonly record struct SystemBreak(
    string Name,
    Position3D BreakPosition);
