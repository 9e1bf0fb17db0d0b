// Stand-in for the CAD host's plug-in gate (Eldeza.CadGate): the gate's root logger, writing to the plug-in's log file.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Eldeza.Logging.Configuration;
using Prisarix.Common.Logging;

namespace Eldeza.Logging
{
    /// <summary>
    /// One logger per log file for the whole process. A message at or above the configured level is
    /// appended to the log as "time [level] text", the template's {Name} places filled with the
    /// values in order.
    /// </summary>
    public sealed class RootLogger : ILogger
    {
        private static readonly ConcurrentDictionary<string, RootLogger> Instances = new(StringComparer.OrdinalIgnoreCase);
        private static readonly Regex Placeholder = new(@"\{@?[A-Za-z0-9_]+(:[^}]*)?\}", RegexOptions.Compiled);

        private readonly object _syncRoot = new();
        private readonly string _logPath;
        private volatile int _minimumLevel;

        private RootLogger(ConfigurationSettings settings)
        {
            Settings = settings;
            _logPath = settings.LogPath;
            MinimumLevel = LoggerConfiguration.Read(settings.ConfigurationPath).Level;
        }

        public ConfigurationSettings Settings { get; }

        public LogEventLevel MinimumLevel
        {
            get => (LogEventLevel)_minimumLevel;
            set => _minimumLevel = (int)value;
        }

        public static RootLogger GetInstance(ConfigurationSettings settings)
        {
            ArgumentNullException.ThrowIfNull(settings);
            return Instances.GetOrAdd(settings.LogPath, _ => new RootLogger(settings));
        }

        public static bool InterceptingEnabled(ConfigurationSettings settings)
        {
            ArgumentNullException.ThrowIfNull(settings);
            return LoggerConfiguration.Read(settings.ConfigurationPath).IsInterceptingEnabled;
        }

        public static IReadOnlyList<string> GetAssemblyInterceptionException(ConfigurationSettings settings)
        {
            ArgumentNullException.ThrowIfNull(settings);
            return LoggerConfiguration.Read(settings.ConfigurationPath).AssemblyInterceptionExceptions;
        }

        public void Log(LogEventLevel level, string message) => Write(level, message, Array.Empty<object?>());

        public void Log<T>(LogEventLevel level, string format, T parameter) => Write(level, format, new object?[] { parameter });

        public void Log<T1, T2>(LogEventLevel level, string format, T1 parameter1, T2 parameter2) => Write(level, format, new object?[] { parameter1, parameter2 });

        public void Log<T1, T2, T3>(LogEventLevel level, string format, T1 parameter1, T2 parameter2, T3 parameter3) => Write(level, format, new object?[] { parameter1, parameter2, parameter3 });

        public void Log(LogEventLevel level, string format, params object[] parameters) => Write(level, format, parameters);

        private void Write(LogEventLevel level, string format, object?[] parameters)
        {
            ArgumentNullException.ThrowIfNull(format);
            if (level < MinimumLevel)
            {
                return;
            }

            var index = 0;
            var text = parameters.Length == 0
                ? format
                : Placeholder.Replace(format, match => index < parameters.Length ? Convert.ToString(parameters[index++], CultureInfo.InvariantCulture) ?? string.Empty : match.Value);
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {text}{Environment.NewLine}";

            lock (_syncRoot)
            {
                var directory = Path.GetDirectoryName(_logPath);
                if (!string.IsNullOrEmpty(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                File.AppendAllText(_logPath, line, Encoding.UTF8);
            }
        }
    }
}
