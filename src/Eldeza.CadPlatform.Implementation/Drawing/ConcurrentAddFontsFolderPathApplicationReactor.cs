/*
 * Registers a fonts folder as a CAD support-file search path when the application-lifetime reactor
 * is initialized. The folder path is built once in the constructor from the application's local
 * app-data folder and reused by OnInitialize. OnDeinitialize does nothing, so the path is not
 * removed again.
 */
using Eldeza.Application;
using Eldeza.CadPlatform.ApplicationLifetimeReactors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;



namespace Eldeza.CadPlatform.Implementation.Drawing;

/// <summary>
///    An application-lifetime reactor that adds a folder with CAD's fonts.
/// </summary>
[ApplicationLifetimeReactor]
internal sealed class ConcurrentAddFontsFolderPathApplicationReactor : IConcurrentApplicationLifetimeReactor
{
   #region Fields

   private readonly string _fontsFolderPath;

   #endregion Fields
   #region Construction and destruction

   public ConcurrentAddFontsFolderPathApplicationReactor(IApplicationInformation applicationInformation)
   {
      Guard.ThrowIf.Argument.IsNull(applicationInformation);

      // Example: a local app-data folder of C:\Data gives C:\Data\common\Fonts. Path.Combine only
      // joins the parts and does not check that the folder exists.
      _fontsFolderPath = Path.Combine(applicationInformation.LocalAppDataFolder, "common", "Fonts");
   }

   #endregion Construction and destruction
   #region IConcurrentApplicationLifetimeReactor Interface Implementation

   public void OnInitialize(CadEnvironment environment, ExtendedCadEnvironment extendedCadEnvironment)
   {
      Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, "environment");

      // The environment must be initialized first, as checked above; the same path string is added
      // on every call.
      environment.EnvironmentVariablesManager.AddSupportFileSearchPath(_fontsFolderPath);
   }

   public void OnDeinitialize(ExtendedCadEnvironment extendedCadEnvironment)
   {
   }

   #endregion IConcurrentApplicationLifetimeReactor Interface Implementation
}
