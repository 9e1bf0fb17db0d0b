using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
///     Ancho y alto del área de un sello.
/// </summary>
public readonly record struct StampAreaSize(Distance Width, Distance Height);
