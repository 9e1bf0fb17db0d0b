/*
 * Hands out one IFC schema-version profile family per IfcVersion on a product and prunes the rest
 * when disposed. On construction, the product's existing families are grouped by schema version.
 * The first family met for a version becomes its main family, and later ones count as duplicates.
 * GetOrAddFamily returns the main family, creating it if needed, and marks it used. Disposal
 * removes every duplicate and each main family that was never requested. For example, with
 * families A and B for v1 and C for v2, requesting only v1 returns A, and disposal removes B and
 * C.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.IfcMapping;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Extensions;
using Prisarix.Scaffolding;

namespace Eldeza.IfcMapping.CommandHandlers;

internal sealed class IfcMappingClassTranslationRuleProvider : Disposable
{
    private readonly IProduct _product;
    private readonly Dictionary<IfcVersion, PossiblyDuplicatedFamily> _familiesInProduct;

    public IfcMappingClassTranslationRuleProvider(IProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        _product = product;
        // Grouping happens once here, so families added to the product by other code later are not
        // seen.
        _familiesInProduct = GroupFamiliesBySchemaVersion(product);
    }

    public ProductPredefinedFamily<IIfcMappingSchemaVersionProfileFacade> GetOrAddFamily(IfcVersion version)
    {
        // A family created here is a new group with no duplicates, and it is marked used on the
        // next line, so disposal keeps it.
        var possiblyDuplicated = _familiesInProduct.GetOrAdd(version,
            () => new PossiblyDuplicatedFamily(_product.AddPredefinedFamily<IIfcMappingSchemaVersionProfileFacade>()));
        possiblyDuplicated.Used = true;
        return possiblyDuplicated.MainFamily;
    }

    /// <summary>
    /// Removal uses TryRemoveFamily, so a family that can no longer be removed does not make
    /// disposal throw.
    /// </summary>
    protected override void FreeManagedResources()
    {
        foreach (var possiblyDuplicatedFamily in _familiesInProduct.Values)
        {
            possiblyDuplicatedFamily.RemoveUnused(_product);
        }
    }

    private static Dictionary<IfcVersion, PossiblyDuplicatedFamily> GroupFamiliesBySchemaVersion(IProduct product)
    {
        var families = new Dictionary<IfcVersion, PossiblyDuplicatedFamily>();
        foreach (var family in product.GetPredefinedFamilies<IIfcMappingSchemaVersionProfileFacade>())
        {
            var version = family.Facade().SchemaVersion;
            // Order follows the enumeration of GetPredefinedFamilies, which decides which family
            // becomes the main one.
            if (families.TryGetValue(version, out var possiblyDuplicatedFamily))
            {
                possiblyDuplicatedFamily.AddDuplicate(family);
            }
            else
            {
                var possiblyDuplicatedFamily1 = new PossiblyDuplicatedFamily(family);
                families.Add(version, possiblyDuplicatedFamily1);
            }
        }

        return families;
    }

    private sealed class PossiblyDuplicatedFamily
    {
        private readonly List<ProductPredefinedFamily<IIfcMappingSchemaVersionProfileFacade>> _nextMetFamilies = new();

        public PossiblyDuplicatedFamily(ProductPredefinedFamily<IIfcMappingSchemaVersionProfileFacade> firstMetFamily)
        {
            MainFamily = firstMetFamily;
        }
        
        public void AddDuplicate(ProductPredefinedFamily<IIfcMappingSchemaVersionProfileFacade> nextMetFamily)
        {
            _nextMetFamilies.Add(nextMetFamily);
        }

        public ProductPredefinedFamily<IIfcMappingSchemaVersionProfileFacade> MainFamily { get; }
    
        public bool Used { get; set; }

        /// <summary>
        /// Duplicates are removed whether or not the version was requested. The main family is kept
        /// only if GetOrAddFamily asked for its version.
        /// </summary>
        public void RemoveUnused(IProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product);
            foreach (var family in _nextMetFamilies)
                product.TryRemoveFamily(family);
            if (!Used)
                product.TryRemoveFamily(MainFamily);
        }
    }
}
