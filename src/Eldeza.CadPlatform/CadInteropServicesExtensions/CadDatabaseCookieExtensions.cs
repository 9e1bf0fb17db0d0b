/*
 * Lists the layer names of a database. The layer table is opened for read for the length of the
 * call. Each record id is then opened for read in turn, its name is copied into a constant list,
 * and the record is closed at once.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.CadPlatform.Cookies;

namespace Eldeza.CadPlatform.CadInteropServicesExtensions;

public static class CadDatabaseCookieExtensions
{
    public static ConstantList<String> GetAvailableLayersNames(this CadDatabaseCookie cadDatabaseCookie, OpenCadObjectService openService)
    {
        Guard.ThrowIf.Argument.IsNull(cadDatabaseCookie, nameof(cadDatabaseCookie));

        using CadObjectCookie<IDbLayerTable> layerTableCookie = openService.OpenLayerTableOrThrow(cadDatabaseCookie, OpenMode.ForRead);

        ObjectId[] ids = layerTableCookie.Object.GetTableRecords(true);

        ConstantList<String>.Builder layerNamesBuilder = ConstantList.CreateBuilder<String>(ids.Length);

        foreach (ObjectId id in ids)
        {

            // An id that fails to open is skipped, so the list can hold fewer names than there are
            // ids.
            if (openService.TryOpen(id, OpenMode.ForRead, out IDbLayerTableRecord? layerTableRecord))
            {
                layerNamesBuilder.Add(layerTableRecord.Name);
                layerTableRecord.Close();
            }
        }

        return layerNamesBuilder.MoveToConstant();
    }
}
