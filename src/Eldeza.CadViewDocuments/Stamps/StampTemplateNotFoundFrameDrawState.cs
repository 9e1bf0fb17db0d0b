/*
 * Record pairing a placement matrix with an error frame to draw.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Stamps;

internal sealed record StampTemplateNotFoundFrameDrawState(
	TransformationMatrixStruct Placement,
	ViewReferenceErrorFrame Frame);
