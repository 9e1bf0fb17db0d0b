/*
 * Declares two interfaces with no behaviour of their own. One supplies families-for-matching,
 * either from a product or from a product instance read through a repository read access. The
 * other converts between indirect formula values and formula values with direct dependencies, and
 * between lists of instance field ids and their indirect form.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Utils;

public interface IConcurrentFamiliesForMatchingProvider
{
    IFamiliesForMatching Provide(IReadOnlyProduct product);

    IFamiliesForMatching Provide(IRepositoryReadAccess readAccess,
                                 IReadOnlyProductInstance productInstance);
}

public interface IConcurrentFormulaValueConverter
{
    /// <summary>
    /// Follows the Try pattern: when it returns false, formulaValue may be null, as the
    /// MaybeNullWhen(false) attribute tells nullable analysis.
    /// </summary>
    bool TryConvertToFormulaWithDirectDependencies(IRepositoryConnectionDataAccess dataAccess,
                                                   ModelId currentModelId,
                                                   IIndirectFormulaValue indirectFormulaValue,
                                                   [MaybeNullWhen(false)] out IFormulaValue formulaValue);

    IIndirectFormulaValue ConvertToIndirect(IRepositoryReadAccess readAccess,
                                            IEvaluableValueWithExpression evaluableValueWithExpression);

    ConstantList<IndirectInstanceFieldId> ConvertToIndirect(IRepositoryReadAccess readAccess,
                                                            ConstantList<InstanceFieldId> dependencies);
}
