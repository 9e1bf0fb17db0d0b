using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using System.Text;

namespace Eldeza.CadTableView;

/// <summary>
/// Class for the generation names of block table record containing table.
/// </summary>
internal static class TableMirrorBlockTableRecordNameGenerator
{
    /// <summary>
    /// The prefix of a block table record name containing a table.
    /// </summary>
    internal const string BlockTableRecordNamePrefix = "EldezaTable_";

    /// <summary>
    /// The character separating a table model name and a table object identifier in a block table record name.
    /// </summary>
    private const char ModelAndObjectIdSeparator = '_';

    /// <summary>
    /// Generates a valid block table record name based on the model name and the identifier of the table.
    /// </summary>
    /// <param name="tableReferenceId">The identifier of the table.</param>
    /// <returns>The generated name from the layout repository object identifier.</returns>
    public static string GenerateBlockTableRecordName(FamilyId tableReferenceId)
    {
        // The name is built only from the model and object ids, so a reference with a context
        // would give the same name as one without it.
        Guard.ThrowIf.Invariant.Failed(tableReferenceId.IsContextEmpty,
             "Table reference is a view family, its context must be empty");

        // A generated id is not used in the name, so such references are rejected here instead of
        // producing names that collide.
        Guard.ThrowIf.Invariant.Failed(!tableReferenceId.DataObjectId.GeneratedId.HasValue,
             "Table reference is a view family, its id must not be generated");

        var recordName = new StringBuilder(BlockTableRecordNamePrefix);

        AppendRepositoryObjectId(recordName, tableReferenceId.DataObjectId);

        return recordName.ToString();
    }

    /// <summary>
    /// Appends the parts of the <paramref name="objectId"/> to the <paramref name="recordName"/>.
    /// </summary>
    /// <param name="recordName">The name of the record being generated.</param>
    /// <param name="objectId">The source identifier.</param>
    private static void AppendRepositoryObjectId(
        StringBuilder recordName,
        RepositoryObjectId objectId)
    {
        // The model id and object id are joined with an underscore, so a name looks like the
        // prefix, then the model id, an underscore and the object id.
        recordName
            .Append(objectId.ModelId.ToString())
            .Append(ModelAndObjectIdSeparator)
            .Append(objectId.Id.ToString());
    }
}
