/*
 * Cache value describing a product instance for display: its name, its kind, and cache entries for
 * the product instances and families nested inside it, so descriptors can form a tree of entries.
 * The constructor rejects a null name and any list that does not report IsValid.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.Guard.Extensions;

namespace Eldeza.ModelsRepository.DataCache; 

public sealed class ProductInstanceGuiDescriptor : IProductInstanceGuiDescriptor, IDataWithInnerEntries {
	public ProductInstanceGuiDescriptor(string name, ConstantList<IDataCacheEntry<IProductInstanceGuiDescriptor>> innerProductInstances, ConstantList<IDataCacheEntry<IFamilyGuiDescriptor>> innerFamilies, ProductInstanceKind kind) {
		Guard.ThrowIf.Argument.IsStructNotInitialized(innerFamilies.IsValid, nameof(innerFamilies));
		Guard.ThrowIf.Argument.IsStructNotInitialized(innerProductInstances.IsValid, nameof(innerProductInstances));
		Guard.ThrowIf.Argument.IsNull(name);
		this.Name = name;
		this.InnerProductInstances = innerProductInstances;
		this.InnerFamilies = innerFamilies;
		this.Kind = kind;
	}
	
	public string Name { get; }
	
	public ConstantList<IDataCacheEntry<IProductInstanceGuiDescriptor>> InnerProductInstances { get; }
	
	public ConstantList<IDataCacheEntry<IFamilyGuiDescriptor>> InnerFamilies { get; }
	
	public ProductInstanceKind Kind { get; }

	/// <summary>
	/// Nested instances come first, then families; the Cast fixes the element type so Concat
	/// accepts the family entries covariantly.
	/// </summary>
	public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => InnerProductInstances.AsEnumerable().Cast<IDataCacheEntry<object>>().Concat(InnerFamilies.AsEnumerable());
}
