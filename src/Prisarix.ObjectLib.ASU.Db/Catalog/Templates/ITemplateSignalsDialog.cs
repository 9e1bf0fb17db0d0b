/*
 * Lets callers open a dialog for a DbAsuNodeTemplate without depending on its implementation.
 */
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

public interface ITemplateSignalsDialog
{
    void Show(DbAsuNodeTemplate template);
}
