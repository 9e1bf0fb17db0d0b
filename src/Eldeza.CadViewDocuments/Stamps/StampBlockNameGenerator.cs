using System.Text;

using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
///     Nombres de los bloques de la familia de sello y de sus tablas. El nombre del marco incluye además su formato.
/// </summary>
/// <remarks>
///     El nombre del bloque de una tabla incluye el número de página, así que dos páginas distintas no comparten bloque.
/// </remarks>
internal static class StampBlockNameGenerator
{
    private const string BlockNamePrefix = "EldezaStamp";
    private const string FrameBlockNamePrefix = $"{BlockNamePrefix}Frame_";
    private const string SlotBlockNamePrefix = $"{BlockNamePrefix}Slot_";
    private const char PartsSeparator = '_';

    public static string GenerateFrameBlockName(InstanceId stampId, StampFrameFormat frameFormat)
    {
        StampBlockPage page = PageOf(stampId);

        // The frame name carries the format but no page number, so all pages of a stamp with the
        // same format share one frame name.
        return GenerateBlockName(FrameBlockNamePrefix, page.StampObjectId, frameFormat.ToString());
    }

    public static string GenerateTableBlockName(InstanceId stampId, StampTableKind table)
    {
        Guard.ThrowIf.Argument.IsNull(table);

        StampBlockPage page = PageOf(stampId);

        // The page number goes into the table block name, so the same table kind on two pages gets
        // two distinct blocks.
        return GenerateBlockName(SlotBlockNamePrefix, page.StampObjectId, StampPageNaming.WithPageNumber(table.StorageKey, page.PageNumber));
    }

    private static string GenerateBlockName(string prefix, RepositoryObjectId stampObjectId, string templateBlockKind)
    {
        var blockName = new StringBuilder(prefix);

        AppendRepositoryObjectId(blockName, stampObjectId);

        blockName.Append(PartsSeparator).Append(templateBlockKind);

        return blockName.ToString();
    }

    /// <summary>
    ///     La página de un sello lo da la identidad del registro: un sello multi página es un registro por página y cada
    ///     uno se reconoce por su parte; un sello de una sola página es la propia raíz, y su id no es generado.
    /// </summary>
    private static StampBlockPage PageOf(InstanceId stampId)
    {
        // A stamp part id carries its own page number; any other id is treated as a single-page
        // root and always gets page 1.
        if(StampPartId.TryParse(new FamilyId(stampId), out StampPartId partId))
        {
            return new StampBlockPage(partId.StampId.DataObjectId, partId.PartNumber);
        }

        // Only a part may carry a context, so a root with a non-empty context fails here instead
        // of producing a wrong name.
        Guard.ThrowIf.Invariant.Failed(stampId.ContextId.IsEmpty(),
                                       "Stamp is a view family, its context must be empty unless it is a stamp part");

        Guard.ThrowIf.Invariant.Failed(!stampId.DataObjectId.GeneratedId.HasValue, "Stamp is a view family, its id must not be generated");

        return new StampBlockPage(stampId.DataObjectId, 1);
    }

    private static void AppendRepositoryObjectId(StringBuilder blockName, RepositoryObjectId objectId)
    {
        // Model id then object id, both joined by the separator; the result is prefix, model, id
        // and kind separated by underscores.
        blockName.Append(objectId.ModelId.ToString()).Append(PartsSeparator).Append(objectId.Id.ToString());
    }

    /// <summary>
    ///     Página de un sello: qué registro es y su número dentro del documento multi página.
    /// </summary>
    private sealed record StampBlockPage(RepositoryObjectId StampObjectId, int PageNumber);
}
