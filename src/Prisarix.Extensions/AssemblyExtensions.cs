using System;
using System.IO;
using System.Reflection;
using Prisarix.Common.Guard;

namespace Prisarix.Extensions;

/// <summary>
/// Вспомогательные операции над сборками.
/// </summary>
public static class AssemblyExtensions
{
    /// <summary>
    /// Папка, из которой загружена сборка.
    /// </summary>
    /// <exception cref="InvalidOperationException">Сборка загружена не из файла.</exception>
    public static string GetDirectory(this Assembly assembly)
    {
        ThrowIf.Argument.IsNull(assembly, nameof(assembly));

        var directory = Path.GetDirectoryName(assembly.Location);
        if (string.IsNullOrEmpty(directory))
            throw new InvalidOperationException($"Assembly {assembly.FullName} is not loaded from a file.");

        return directory;
    }
}
