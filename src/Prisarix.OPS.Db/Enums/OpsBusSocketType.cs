/*
 * Lists bus socket kinds from NONE (0) through PORT (9), with no Enum attribute labels attached.
 */
namespace Prisarix.OPS.Db.Enums;

public enum OpsBusSocketType
{
  NONE,
  BUS,
  BUS_NOT_ADDRESS,
  BUS_ADDRESS,
  BUS_INFORMATION_LINE,
  INTERFACE,
  PW_FIDER,
  PW_INPUT,
  PW_SWITCH,
  PORT
}
