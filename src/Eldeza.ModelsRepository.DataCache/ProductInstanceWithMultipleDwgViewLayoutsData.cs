/*
 * Immutable value naming a product instance, its view, its DWG view template and its selected
 * layout, together with all layout names available to it. The constructor refuses null strings and
 * a list that does not report IsValid. Equality compares the four names ordinally and the layout
 * lists with an ordinal comparer, and the hash code is built so that the order of layout names
 * does not change it.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.Guard.Extensions;

namespace Eldeza.ModelsRepository.DataCache; 

public readonly struct ProductInstanceWithMultipleDwgViewLayoutsData : IEquatable<ProductInstanceWithMultipleDwgViewLayoutsData> {
	/// <summary>
	/// Shared placeholder made of empty strings and an empty list, so it passes the constructor
	/// checks.
	/// </summary>
	public static readonly ProductInstanceWithMultipleDwgViewLayoutsData Empty = new(String.Empty, String.Empty, String.Empty, String.Empty, ConstantList<string>.Empty);

	public ProductInstanceWithMultipleDwgViewLayoutsData(string productInstanceName, string viewName, string dwgViewTemplateName, string selectedLayoutName, ConstantList<string> allLayoutsNames) {
		Guard.ThrowIf.Argument.IsStructNotInitialized(allLayoutsNames.IsValid, nameof(allLayoutsNames));
		Guard.ThrowIf.Argument.IsNull(selectedLayoutName);
		Guard.ThrowIf.Argument.IsNull(dwgViewTemplateName);
		Guard.ThrowIf.Argument.IsNull(viewName);
		Guard.ThrowIf.Argument.IsNull(productInstanceName);
		this.ProductInstanceName = productInstanceName;
		this.ViewName = viewName;
		this.DwgViewTemplateName = dwgViewTemplateName;
		this.SelectedLayoutName = selectedLayoutName;
		this.AllLayoutsNames = allLayoutsNames;
	}

	public string ProductInstanceName { get; }

	public string ViewName { get; }

	public string DwgViewTemplateName { get; }

	public string SelectedLayoutName { get; }

	public ConstantList<string> AllLayoutsNames { get; }

	public bool Equals(ProductInstanceWithMultipleDwgViewLayoutsData other) {
		return String.Equals(ProductInstanceName, other.ProductInstanceName, StringComparison.Ordinal) &&
		       String.Equals(ViewName, other.ViewName, StringComparison.Ordinal) &&
		       String.Equals(DwgViewTemplateName, other.DwgViewTemplateName, StringComparison.Ordinal) &&
		       String.Equals(SelectedLayoutName, other.SelectedLayoutName, StringComparison.Ordinal) &&
		       AllLayoutsNames.SequenceContainsSameElements(other.AllLayoutsNames, StringComparer.Ordinal);
	}

	public override bool Equals(object? obj) => obj is ProductInstanceWithMultipleDwgViewLayoutsData other && Equals(other);

	public override int GetHashCode() => HashCode.Combine(ProductInstanceName, ViewName, DwgViewTemplateName, SelectedLayoutName, GetCollectionHashCodeIgnoreOrder(AllLayoutsNames));


	/// <summary>
	/// XORs the ordinal hash of every name, so order has no effect: [A, B] and [B, A] hash alike. A
	/// name listed twice cancels itself, so [A, A] gives 0, the same as an empty list.
	/// </summary>
	private static int GetCollectionHashCodeIgnoreOrder(ConstantList<string> allLayoutsNames) {
		if (allLayoutsNames.IsEmpty) return default;

		int hashCode = default;
		foreach (var element in allLayoutsNames) {
			hashCode ^= element.GetHashCode(StringComparison.Ordinal);
		}

		return hashCode;
	}
}
