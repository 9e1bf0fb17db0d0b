/*
 * Immutable value that pairs a frame's top-left corner with its size.
 */
namespace Eldeza.CadViewDocuments.Stamps;

using Prisarix.Common.ValueObjects.Common;

internal readonly record struct InnerFrame(
    Position3D TopLeft,
    StampAreaSize Size
);
