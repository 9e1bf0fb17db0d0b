/*
 * Contract for settings tree providers: one tree item per settings window lifetime.
 */
using Eldeza.Container;
using Eldeza.Settings.Representation;

namespace Eldeza.Settings.RepresentationProviders
{
  public interface IConcurrentSettingsRepresentationProvider
  {
    SettingsTreeItem ProvideTreeItem(ILifetime windowLifetime);
  }
}
