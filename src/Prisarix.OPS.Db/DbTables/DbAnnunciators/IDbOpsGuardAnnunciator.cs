/*
 * Declares a guard annunciator's type from OpsGuardAnnunciatorEnum.
 */
using Prisarix.OPS.Db.Enums;
namespace Prisarix.OPS.Db.DbTables.DbAnnunciators;

public interface IDbOpsGuardAnnunciator
{
  OpsGuardAnnunciatorEnum AnnunciatorType { get; set; }
}
