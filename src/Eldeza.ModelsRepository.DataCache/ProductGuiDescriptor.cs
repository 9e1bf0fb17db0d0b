/*
 * Immutable cache value describing a product for display: its name, its top-level product instance
 * entries and its family entries, each held as a cache entry whose data loads separately. The
 * constructor refuses a null name and any list that does not report IsValid, so a default list
 * value is rejected.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.Guard.Extensions;

namespace Eldeza.ModelsRepository.DataCache; 

public sealed class ProductGuiDescriptor : IProductGuiDescriptor, IDataWithInnerEntries {
	public ProductGuiDescriptor(string name, ConstantList<IDataCacheEntry<IProductInstanceGuiDescriptor>> topProductInstances, ConstantList<IDataCacheEntry<IFamilyGuiDescriptor>> families) {
		Guard.ThrowIf.Argument.IsStructNotInitialized(families.IsValid, nameof(families));
		Guard.ThrowIf.Argument.IsStructNotInitialized(topProductInstances.IsValid, nameof(topProductInstances));
		Guard.ThrowIf.Argument.IsNull(name);
		this.Name = name;
		this.TopProductInstances = topProductInstances;
		this.Families = families;
	}
	
	public string Name { get; }

	public ConstantList<IDataCacheEntry<IProductInstanceGuiDescriptor>> TopProductInstances { get; }
	
	public ConstantList<IDataCacheEntry<IFamilyGuiDescriptor>> Families { get; }
	/// <summary>
	/// Cast lifts the instance list to IDataCacheEntry&lt;object&gt; so Concat can take the family
	/// entries by covariance; instances come first, then families.
	/// </summary>
	public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => TopProductInstances.AsEnumerable().Cast<IDataCacheEntry<object>>().Concat(Families.AsEnumerable());
}
