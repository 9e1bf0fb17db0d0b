using JetBrains.Annotations;

namespace Eldeza.ModelsRepository.BasicData.AssociativityObjects;

/// <summary>
/// Represent the axes and joints connected and modified by a request. For more info, see
/// <see cref="IAssociativityObjectsModifier.TransformMultipleAssociativityObjects"/> and
/// <see cref="IAssociativityObjectsModifier.TransformAssociativityObjects"/>.
/// </summary>
[PublicAPI]
public sealed record TransformedObjects(
	IReadOnlyList<TransformedTrace> Traces, IReadOnlyList<TransformedJoint> Joints)
{
	/// <summary>
	/// Contains no modified objects. Designates that the request do not change anything.
	/// </summary>
	public static readonly TransformedObjects Empty =
		new(Array.Empty<TransformedTrace>(), Array.Empty<TransformedJoint>());
}
