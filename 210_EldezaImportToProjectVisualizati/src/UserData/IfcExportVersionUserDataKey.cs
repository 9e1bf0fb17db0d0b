using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ImportToProject.Visualization.UserData
{
	/// <summary>
	/// Identifies the stored IFC version choice of one model.
	/// </summary>
	internal sealed class IfcExportVersionUserDataKey
	{
		/// <summary>
		/// The prefix separates this key from other per-model keys.
		/// </summary>
		private const string Prefix = nameof(IfcExportVersionUserData) + "_";

		public IfcExportVersionUserDataKey(ModelId modelId) => _modelId = modelId;

		private readonly ModelId _modelId;
	}
}
