/*
 * Record pairing moved traces and moved joints, each keyed by CAD object id, as taken and returned
 * by IFakeObjectTransformer.TransformObjects.
 */
#nullable enable
#nullable enable
#nullable enable
#nullable enable

using Eldeza.ModelsRepository.BasicData.AssociativityObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.CadViewEntities.AssociativityObjectTransformation;

internal sealed record TransformedCadObjects(
    ConstantDictionary<ObjectId, TransformedTrace> Traces,
    ConstantDictionary<ObjectId, TransformedJoint> Joints);
