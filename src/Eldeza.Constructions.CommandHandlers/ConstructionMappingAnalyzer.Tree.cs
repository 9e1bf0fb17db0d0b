namespace Eldeza.Constructions.CommandHandlers
{
	using Eldeza.ModelsRepository.DataProvider;

	/// <summary>
	/// The analyzer's look-up in the host's construction tree, flattened when the analyzer was built.
	/// </summary>
	internal sealed partial class ConstructionMappingAnalyzer
	{
		/// <summary>
		/// The construction of that id among the host tree's constructions, with its placement; false when the tree
		/// no longer holds it.
		/// </summary>
		private bool TryFindConstructionInTree(ProductInstanceId constructionId, out ConstructionInTree constructionInTree)
		{
			foreach (var candidate in _constructionsInTree)
			{
				if (candidate.ConstructionId == constructionId)
				{
					constructionInTree = candidate;
					return true;
				}
			}

			constructionInTree = default;
			return false;
		}
	}
}
