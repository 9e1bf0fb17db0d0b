using Eldeza.ModelsRepository.DataProvider;
using JetBrains.Annotations;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.AssociativityObjects;

/// <summary>
/// Represents a joint on which some axes are connected.
/// </summary>
/// <param name="Id">Unique identifier of the joint.</param>
/// <param name="Offset">
/// It indicates the relative position from the base product instance to the base joint.
/// </param>
[PublicAPI]
public sealed record TransformedJoint(ProductInstanceOrFamilyId Id, SpaceVector Offset);
