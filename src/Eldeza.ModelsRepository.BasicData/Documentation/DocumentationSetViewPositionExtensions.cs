/*
 * Reads a view's position and treats a missing (null) position as 0, so callers need no null
 * check.
 */
using JetBrains.Annotations;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// Contains <see cref="GetPositionOrZero"/>.
/// </summary>
[PublicAPI]
public static class DocumentationSetViewPositionExtensions
{
	public static int GetPositionOrZero(this IDocumentationSetViewPosition? viewPosition) =>
		viewPosition is not null ? viewPosition.Position : 0;
}
