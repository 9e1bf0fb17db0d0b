/*
 * Asks for IFC import parameters for a model, starting from the given excluded types and an
 * optional mapping profile. When it returns false, the out value may be null.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Functional;
using Eldeza.Import.Commands;
using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

public interface IIfcImportParametersSelector
{
    bool TrySelectParameters(
        IfcProjectDataTransferObject ifcModelDto,
        ConstantSet<string> initialExcludedTypes,
        Optional<ProductId> initialMappingProfileId,
        [MaybeNullWhen(false)] out IfcImportParameters importParameters);
}
