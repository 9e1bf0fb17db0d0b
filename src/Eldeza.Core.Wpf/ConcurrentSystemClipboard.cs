using System.Media;
using System.Windows;
using Eldeza.Clipboard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.Core.Wpf;

/// <summary>
/// The system clipboard through WPF's: the data stays on it after the program ends.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentSystemClipboard : IConcurrentSystemClipboard
{
    public void SetDataObject(object data, Type format)
    {
        Guard.ThrowIf.Argument.IsNull(data, nameof(data));
        Guard.ThrowIf.Argument.IsNull(format, nameof(format));

        System.Windows.Clipboard.SetDataObject(new DataObject(format, data), true);
    }

    public void PlayFailSound() => SystemSounds.Beep.Play();
}
