using System.Diagnostics.CodeAnalysis;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Cuts the tables of one kind on a document sheet.
/// </summary>
internal interface ITableInStampDataCutter<in TTableInStampData>
{
    /// <summary>
    /// Cuts the table <paramref name="tableId"/> on <paramref name="cadController"/>'s sheet.
    /// </summary>
    bool TryCut(
        CadController cadController, FamilyId tableId, TTableInStampData tableData,
        PositiveScalar dwgScale, TransformationMatrixStruct documentScaling,
        [NotNullWhen(true)] out TableInStampCut? cut);
}
