using System;
using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Prisarix.Extensions;

/// <summary>
/// Вспомогательные операции над доменом приложения.
/// </summary>
public static class AppDomainExtensions
{
    /// <summary>
    /// Все типы всех сборок, загруженных в домен к моменту перечисления, сборка за сборкой.
    /// Сборки, загруженные позже, не видны.
    /// </summary>
    public static IEnumerable<Type> GetTypes(this AppDomain domain)
    {
        ThrowIf.Argument.IsNull(domain, nameof(domain));

        foreach (var assembly in domain.GetAssemblies())
        {
            foreach (var type in assembly.GetTypes())
            {
                yield return type;
            }
        }
    }
}
