using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ImportToProject.Visualization.UserData
{
	using Prisarix.Common.Guard;

	/// <summary>
	/// Identifies the stored excluded-systems selection of one model.
	/// </summary>
	internal sealed class ExcludedSystemsToIfcExportKey
	{
		/// <summary>
		/// The prefix keeps this key apart from other per-model user-data keys.
		/// </summary>
		private const string Prefix = nameof(ExcludedSystemsToIfcExport) + "_";

		public ExcludedSystemsToIfcExportKey(ModelId modelId) => _modelId = modelId;

		private readonly ModelId _modelId;

		/// <summary>
		/// The key's name in the user data: the prefix and the model's id.
		/// </summary>
		public override string ToString() => Prefix + _modelId;
	}
}
