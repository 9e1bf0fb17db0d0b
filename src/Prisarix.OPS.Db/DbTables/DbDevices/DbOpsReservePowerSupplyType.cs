/*
 * Lists the kinds of reserve power supply, numbered 0 to 3 in declaration order, each labelled by
 * its own EnumValue attribute. Net takes its text from the CAE model dictionary and the others
 * from the OPS one.
 */
using Prisarix.CAE.Model.Localization;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
namespace Prisarix.OPS.Db.DbTables.DbDevices;

[Enum]
public enum DbOpsReservePowerSupplyType
{
  [EnumValue((ObjectLibOpsLocalizationDictionary) 184)] ReservePower,
  [EnumValue((ObjectLibOpsLocalizationDictionary) 185)] UninterruptedPower,
  [EnumValue((CaeModelLocalizationDictionary) 25)] Net,
  [EnumValue((ObjectLibOpsLocalizationDictionary) 188)] Box
}
