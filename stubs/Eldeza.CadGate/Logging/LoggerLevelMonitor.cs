// Stand-in for the CAD host's plug-in gate (Eldeza.CadGate): the gate's watcher that applies a changed logging level.
using System;
using System.IO;
using Eldeza.Logging;
using Eldeza.Logging.Configuration;
using Prisarix.CadInterop.Logging;

namespace Eldeza.CadGate.Logging
{
    /// <summary>
    /// Watches the logger's configuration file and gives the root logger the level written there.
    /// </summary>
    public sealed class LoggerLevelMonitor : ILoggerLevelMonitor
    {
        private readonly RootLogger _rootLogger;
        private readonly ConfigurationSettings _settings;
        private FileSystemWatcher? _watcher;

        public LoggerLevelMonitor(RootLogger rootLogger)
        {
            _rootLogger = rootLogger ?? throw new ArgumentNullException(nameof(rootLogger));
            _settings = rootLogger.Settings;
        }

        public void Start()
        {
            if (_watcher is not null)
            {
                return;
            }

            var directory = Path.GetDirectoryName(Path.GetFullPath(_settings.ConfigurationPath))!;
            Directory.CreateDirectory(directory);
            _watcher = new FileSystemWatcher(directory, Path.GetFileName(_settings.ConfigurationPath));
            _watcher.Changed += (_, _) => Refresh();
            _watcher.Created += (_, _) => Refresh();
            _watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Reads the configuration again and applies its level.
        /// </summary>
        public void Refresh()
        {
            _rootLogger.MinimumLevel = LoggerConfiguration.Read(_settings.ConfigurationPath).Level;
        }

        public void Dispose()
        {
            _watcher?.Dispose();
            _watcher = null;
        }
    }
}
