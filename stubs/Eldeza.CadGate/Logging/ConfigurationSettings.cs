// Stand-in for the CAD host's plug-in gate (Eldeza.CadGate): where the gate's logger reads its configuration and writes its log.
using System;

namespace Eldeza.Logging.Configuration
{
    /// <summary>
    /// The logger's configuration file and log file.
    /// </summary>
    public sealed record ConfigurationSettings
    {
        public ConfigurationSettings(string configurationPath, string logPath)
        {
            ConfigurationPath = configurationPath ?? throw new ArgumentNullException(nameof(configurationPath));
            LogPath = logPath ?? throw new ArgumentNullException(nameof(logPath));
        }

        public string ConfigurationPath { get; }

        public string LogPath { get; }
    }
}
