using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.ImportToProject.Visualization.UserData
{
	/// <summary>
	/// Identifies the stored export profile choice of one model.
	/// </summary>
	internal sealed class IfcExportProfileUserDataKey
	{
		/// <summary>
		/// The prefix keeps this key apart from other per-model keys built from the same model id.
		/// </summary>
		private const string Prefix = nameof(IfcExportProfileUserData) + "_";

		public IfcExportProfileUserDataKey(ModelId modelId) => _modelId = modelId;

		private readonly ModelId _modelId;

		/// <summary>
		/// The key's name in the user data: the prefix and the model's id.
		/// </summary>
		public override string ToString() => Prefix + _modelId;
	}
}
