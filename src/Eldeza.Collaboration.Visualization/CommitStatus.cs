/*
 * Lists the three states a commit can be shown in, each tied by attributes to a localized display
 * string in Strings.
 */
using Eldeza.Collaboration.Visualization.Resources;
using Eldeza.Localization;

namespace Eldeza.Collaboration.Visualization
{
    [LocalizeEnum(typeof(Strings), nameof(Strings.CommitStatus))]
    public enum CommitStatus
    {
	    [LocalizeEnumMember(nameof(Strings.Special))]
        Special,
	    [LocalizeEnumMember(nameof(Strings.Local))]
        Local,
	    [LocalizeEnumMember(nameof(Strings.Published))]
        Published
    }
}
