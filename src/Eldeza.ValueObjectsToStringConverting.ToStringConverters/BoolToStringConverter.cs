/*
 * Maps a bool to the localized Yes or No text from Strings.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class BoolToStringConverter : ToStringConverter<bool>
{
    /// <summary>
    /// Both keys are filled, so the lookup in ConvertInner cannot miss; the texts are read once,
    /// when the instance is built.
    /// </summary>
    private readonly IReadOnlyDictionary<bool, string> _values = new Dictionary<bool, string>
    {
        { true, Strings.Yes },
        { false, Strings.No }
    };
    protected override string ConvertInner(bool boolValue)
    {
        return _values[boolValue];
    }
}
