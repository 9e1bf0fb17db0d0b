/*
 * Lists notifier directionality as 100 and 200 instead of starting at zero. As a result
 * default(NotifierDirectionality) is 0, which names no member.
 */
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
namespace Prisarix.OPS.Db.Enums;

[Enum(new object[]
{
  NotifierDirectionality.Unidirectional, (ObjectLibOpsLocalizationDictionary) 646,
  NotifierDirectionality.Bidirectional, (ObjectLibOpsLocalizationDictionary) 647
})]
public enum NotifierDirectionality
{
  Unidirectional = 100,
  Bidirectional = 200
}
