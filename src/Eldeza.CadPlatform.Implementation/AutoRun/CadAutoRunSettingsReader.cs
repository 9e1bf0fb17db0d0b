/*
 * Loads auto-run settings from CadAutoRunSettings.json in the executing assembly's directory and
 * deserializes them with Newtonsoft.Json into CadAutoRunSettings. A missing file gives a default
 * CadAutoRunSettings instead of an error.
 */
using System.IO;
using Eldeza.CadPlatform.AutoRun;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Newtonsoft.Json;
using Prisarix.Extensions;
using System.Reflection;

namespace Eldeza.CadPlatform.Implementation.AutoRun
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class CadAutoRunSettingsReader : ICadAutoRunSettingsReader
    {
        private const string CadAutoRunSettingsFileName = "CadAutoRunSettings.json";

        /// <summary>
        /// Computed once, in the static initializer, from the executing assembly through
        /// GetDirectory, and every Read call reuses it.
        /// </summary>
        private static readonly string CurrentDirectory = Assembly
            .GetExecutingAssembly().GetDirectory();

        public CadAutoRunSettings Read()
        {
            var autoRunSettingsPath = Path.Combine(CurrentDirectory, CadAutoRunSettingsFileName);

            if (!File.Exists(autoRunSettingsPath))
            {
                //settings file does not exist
                return new CadAutoRunSettings();
            }

            using (var autoRunSettingsStream = File.OpenText(autoRunSettingsPath))
            using (var jsonTextReader = new JsonTextReader(autoRunSettingsStream))
            {
                var autoRunSettings = new JsonSerializer()
                    .Deserialize<CadAutoRunSettings>(jsonTextReader);

                // Deserialize returns null for an empty file or one that holds only the JSON
                // literal null, so this guard raises an error instead of passing null on to
                // callers.
                Guard.ThrowIf.Variable.IsNull(autoRunSettings, nameof(autoRunSettings));

                return autoRunSettings;
            }
        }
    }
}
