namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.Data.Forms.CustomControlServices;

/// <summary>
/// Фильтр показа дерева для шаблона узла АСУ.
/// </summary>
[ShowControlFilter]
public sealed class DbAsuNodeTemplateShowTreeControlFilter: ShowTreeControlFilter
{
    /// <summary>Создаёт фильтр для шаблона узла.</summary>
    public DbAsuNodeTemplateShowTreeControlFilter()
        : base(typeof(DbAsuNodeTemplate))
    {
    }
}
