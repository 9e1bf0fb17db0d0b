// Stand-in for the CAD host's plug-in gate (Eldeza.CadGate): the content of the gate logger's configuration file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.Common.Logging;

namespace Eldeza.Logging.Configuration
{
    /// <summary>
    /// Lines "key=value": level (a LogEventLevel name), intercepting (true/false) and
    /// interceptionExceptions (assembly names separated by ';'). A missing file or key keeps the
    /// default: Information, no interception, no exceptions.
    /// </summary>
    public sealed class LoggerConfiguration
    {
        private LoggerConfiguration(LogEventLevel level, bool isInterceptingEnabled, IReadOnlyList<string> assemblyInterceptionExceptions)
        {
            Level = level;
            IsInterceptingEnabled = isInterceptingEnabled;
            AssemblyInterceptionExceptions = assemblyInterceptionExceptions;
        }

        public LogEventLevel Level { get; }

        public bool IsInterceptingEnabled { get; }

        public IReadOnlyList<string> AssemblyInterceptionExceptions { get; }

        public static LoggerConfiguration Read(string configurationPath)
        {
            ArgumentNullException.ThrowIfNull(configurationPath);

            var level = LogEventLevel.Information;
            var isInterceptingEnabled = false;
            IReadOnlyList<string> exceptions = Array.Empty<string>();
            if (!File.Exists(configurationPath))
            {
                return new LoggerConfiguration(level, isInterceptingEnabled, exceptions);
            }

            foreach (var line in File.ReadAllLines(configurationPath))
            {
                var separator = line.IndexOf('=');
                if (separator <= 0)
                {
                    continue;
                }

                var key = line.Substring(0, separator).Trim();
                var value = line.Substring(separator + 1).Trim();
                switch (key)
                {
                    case "level" when Enum.TryParse<LogEventLevel>(value, ignoreCase: true, out var parsedLevel):
                        level = parsedLevel;
                        break;
                    case "intercepting" when bool.TryParse(value, out var parsedIntercepting):
                        isInterceptingEnabled = parsedIntercepting;
                        break;
                    case "interceptionExceptions":
                        exceptions = value.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();
                        break;
                }
            }

            return new LoggerConfiguration(level, isInterceptingEnabled, exceptions);
        }
    }
}
