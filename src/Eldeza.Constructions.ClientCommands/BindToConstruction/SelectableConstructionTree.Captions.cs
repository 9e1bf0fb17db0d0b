using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.ClientCommands.BindToConstruction;

/// <summary>
/// Captions of the tree's constructions: the shortest end of each path that tells it from the other paths.
/// </summary>
internal sealed partial class SelectableConstructionTree
{
	public bool TryGetCaption(ProductInstanceId constructionId, [NotNullWhen(true)] out string? caption)
	{
		if (!_pathByConstruction.TryGetValue(constructionId, out var path))
		{
			caption = null;
			return false;
		}

		caption = path.GetDisplayName(_allPaths.AsReadOnly());
		return true;
	}

	public string GetCaption(SelectableConstructionNode node)
	{
		Guard.ThrowIf.Argument.IsNull(node);

		Guard.ThrowIf.Invariant.Failed(TryGetCaption(node.Id, out var caption), "The node belongs to the tree");
		return caption!;
	}
}
