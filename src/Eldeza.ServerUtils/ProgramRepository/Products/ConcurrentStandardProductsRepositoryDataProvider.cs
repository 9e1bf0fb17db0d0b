/*
 * Aggregates the per-family providers into a dictionary keyed by each provider's FamilyFacadeType,
 * and builds two cached views on demand: all products, and products grouped by family type. Each
 * view is computed on its first request through SpinInterlocked.CompareExchange on a reference
 * field. After that, the stored value is returned without rebuilding. Because the grouped view
 * reads each family provider only when it is built, products added afterwards do not appear in it.
 */
namespace Eldeza.ServerUtils.ProgramRepository.Products;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentStandardProductsRepositoryDataProvider
    : IConcurrentStandardProductsRepositoryDataProvider,
      IConcurrentReadWriteStandardProductDataProvider

{
    // Управляемый провайдер данных о стандартных компонентах по семействам
    private readonly ConstantDictionary<Type, IConcurrentSpecificStandardProductDataProvider>
        _specificStandardComponentsDataProviders;

    // Получение данных о компонентах, свързка через ленивые объекты и конкурентто построейние состояния
    private Reference<ConstantList<IProgramProductData>>? _allProducts = default!;
    /// <summary>
    /// Both cache fields start as null, which the getters read as "not built yet". The default!
    /// initializer still leaves them null.
    /// </summary>
    private Reference<ConstantDictionary<Type, ConstantList<IProgramProductData>>>? _allProductsByFamilies = default!;

    //---------------------------------------------------------------------------
    public ConcurrentStandardProductsRepositoryDataProvider(
        IReadOnlyList<IConcurrentSpecificStandardProductDataProvider>
        specificStandardComponentsDataProviders)
    {
        // Providers are keyed by the type they report, for example the system provider under
        // ISystem and the table-view profile provider under ITableViewProfile.
        Guard.ThrowIf.Argument.IsNull(specificStandardComponentsDataProviders);
        _specificStandardComponentsDataProviders =
            specificStandardComponentsDataProviders.ToConstantDictionary(provider => provider.FamilyFacadeType);
    }
    //---------------------------------------------------------------------------

    public ConstantList<IProgramProductData> GetProducts() =>
        SpinInterlocked.CompareExchange(ref _allProducts, (value, ctx) =>
        {
            // The lambda receives the current field value, plus this as ctx so that no closure is
            // captured. It keeps an existing value and builds only while the field is null,
            // returning the same reference both to store and to hand back.
            var newValue = value ?? ctx.BuildProducts();
            return (newValue, newValue);
        }, this).Value;

    public ConstantDictionary<Type, ConstantList<IProgramProductData>> GetProductsByFamilies() =>
        SpinInterlocked.CompareExchange(ref _allProductsByFamilies, (value, ctx) =>
        {
            var newValue = value ?? ctx.BuildProductsByFamilies();
            return (newValue, newValue);
        }, this).Value;

    /// <summary>
    /// ConstantList and ConstantDictionary satisfy the struct constraint, so this class boxes them
    /// into a reference. That lets the field be exchanged as one object and lets null mean
    /// "absent". The implicit operator lets the builders' struct results convert directly.
    /// </summary>
    private sealed class Reference<T>
        where T : struct
    {
        public readonly T Value;
        private Reference(T value) => Value = value;
        public static implicit operator Reference<T>(T value) => new(value);
    }

    //---------------------------------------------------------------------------
    private ConstantDictionary<Type, ConstantList<IProgramProductData>> BuildProductsByFamilies() =>
        _specificStandardComponentsDataProviders
            .ToConstantDictionary(p => p.Key, p => p.Value.GetProducts());
    //---------------------------------------------------------------------------
}
