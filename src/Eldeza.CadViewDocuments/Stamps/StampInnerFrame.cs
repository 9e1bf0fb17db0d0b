/*
 * Inner rectangle of a stamp frame, given by its top-left and bottom-right corners.
 */
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments.Stamps;

public readonly record struct StampInnerFrame(CadPoint3D TopLeft, CadPoint3D BottomRight);
