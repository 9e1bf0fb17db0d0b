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

		/// <summary>
		/// The key's name in the user data: the prefix and the model's id.
		/// </summary>
		public override string ToString() => Prefix + _modelId;
	}
}
