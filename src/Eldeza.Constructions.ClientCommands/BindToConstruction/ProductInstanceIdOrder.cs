using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.ClientCommands.BindToConstruction;

/// <summary>
/// A fixed order of product instance ids, for telling apart constructions of the same name.
/// </summary>
internal static class ProductInstanceIdOrder
{
	public static int Compare(ProductInstanceId left, ProductInstanceId right) =>
		string.CompareOrdinal(left.ToString(), right.ToString());
}
