using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion
{
	/// <summary>
	/// Existing level product available as an insertion for a new level.
	/// </summary>
	public sealed class ExistingLevelProduct
	{
		/// <summary>
		/// Ids of the products this level contains, used by the cycle check in existing-level
		/// insertions.
		/// </summary>
		private readonly ConstantSet<ProductId> _productsInside;

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		/// <param name="id">Id of the existing level.</param>
		/// <param name="uniqueName">Unique name displayed to the caller.</param>
		/// <param name="options">Custom options of the existing level.</param>
		/// <param name="productsInside">Products contained in the existing level.</param>
		internal ExistingLevelProduct(ProductId id, string uniqueName, CustomOptionSet options,
			ConstantSet<ProductId> productsInside)
		{
			// All inputs are required; an invalid id or product set fails here rather than later
			// in the cycle check.
			Guard.ThrowIf.Argument.IsStructNotInitialized(id.IsValid, nameof(id));
			Guard.ThrowIf.Argument.IsNull(uniqueName, nameof(uniqueName));
			Guard.ThrowIf.Argument.IsNull(options, nameof(options));
			Guard.ThrowIf.Argument.IsStructNotInitialized(productsInside.IsValid, nameof(productsInside));

			Id = id;
			UniqueName = uniqueName;
			Options = options;
			_productsInside = productsInside;
		}

		/// <summary>
		///		Unique name of the level.
		/// </summary>
		public string UniqueName { get; }

		/// <summary>
		///		Id of the existing level product.
		/// </summary>
		internal ProductId Id { get; }

		/// <summary>
		///		Custom options of the existing level.
		/// </summary>
		internal CustomOptionSet Options { get; }
	}
}
