/*
 * Declares a link's type, address kind, bus slot topology and through-addressing flag. Its IO
 * channel type is read-only.
 */
using Prisarix.OPS.Db.Enums;
namespace Prisarix.OPS.Db.DbTables.DbOpsLinks;

public interface IDbOpsLink
{
  OpsLinkTypeEnum LinkType { get; set; }

  OpsAddressTypeEnum AddressType { get; set; }

  OpsTrainTopologyTypeEnum BusSlotType { get; set; }

  bool ThroughAddressing { get; set; }

  IoChannelType IoChannelType { get; }
}
