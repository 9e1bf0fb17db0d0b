/*
 * Declares preparing one instance for export, with an errors collector passed in. On false, the
 * out building context may be null.
 */
using System.Diagnostics.CodeAnalysis;

using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders
{
    internal interface IFamilyBuildingProvider
    {
        bool TryPrepareInstanceForExport(IReadOnlyProductInstance currentInstance,
            IErrorsCollector errorsCollector,
            [MaybeNullWhen(false)] out IfcInstanceBuildingContext instanceBuildingContext);
    }
}
