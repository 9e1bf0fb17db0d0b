/*
 * Position and rotation angle of one tagged marker read from a frame block.
 */
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments.Stamps;

internal readonly record struct StampFrameMarker(CadPoint3D Position, double Rotation);
