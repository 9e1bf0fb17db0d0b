using System;
using System.IO;
using System.Linq;

namespace OS
{
    /// <summary>
    /// Объединяет части пути; разделители «\» и «/» внутри частей заменяются разделителем системы.
    /// </summary>
    public static class PathCombiner
    {
        /// <summary>
        /// Объединяет части пути.
        /// </summary>
        public static string Combine(params string[] parts)
        {
            Guard.ThrowIf.Argument.IsNull(parts, nameof(parts));
            string[] normalized = parts
                .Select(p => p.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar))
                .Select((p, i) => i == 0 ? p : p.TrimStart(Path.DirectorySeparatorChar))
                .ToArray();
            return Path.Combine(normalized);
        }
    }
}
