/*
 * Lists the leader styles, each with a localized display name.
 */
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// The explicit values keep each member's number fixed even if members are reordered.
/// </summary>
[LocalizeEnum(typeof(Strings), nameof(Strings.LeaderType))]
public enum LeaderType
{
    [LocalizeEnumMember(nameof(Strings.SimpleLeader))]
    Simple = 0,
    [LocalizeEnumMember(nameof(Strings.MultilineLeader))]
    Multiline = 1,
    [LocalizeEnumMember(nameof(Strings.SlopeLeader))]
    Slope = 2
}
