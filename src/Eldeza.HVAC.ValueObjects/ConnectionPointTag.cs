/*
 * Lists the roles a connection point can carry: trunk start, trunk end, first and second branch,
 * or Undefined.
 */
using Eldeza.DataEnum;
using Eldeza.HVAC.ValueObjects.Resources;
using Eldeza.Localization;

namespace Eldeza.HVAC.ValueObjects;

[LocalizeEnum(typeof(Strings), nameof(ConnectionPointTag))]
[DataEnum("7749B9F5-EDB6-4335-A812-AB56201097FC")]
public enum ConnectionPointTag
{
    [DataEnumConstantName(0)]
    [LocalizeEnumMember(nameof(TrunkStartPoint))]
    TrunkStartPoint = 0,

    [DataEnumConstantName(1)]
    [LocalizeEnumMember(nameof(TrunkEndPoint))]
    TrunkEndPoint = 1,

    [DataEnumConstantName(2)]
    [LocalizeEnumMember(nameof(FirstBranchPoint))]
    FirstBranchPoint = 2,

    [DataEnumConstantName(3)]
    [LocalizeEnumMember(nameof(SecondBranchPoint))]
    SecondBranchPoint = 3,

    /// <summary>
    /// Undefined is 4, not 0, so a default or unassigned ConnectionPointTag reads as
    /// TrunkStartPoint.
    /// </summary>
    [DataEnumConstantName(4)]
    [LocalizeEnumMember(nameof(Undefined))]
    Undefined = 4,
}
