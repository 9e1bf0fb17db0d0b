/*
 * Holds one process-wide factory for the thread blockers that CadTaskMethodBuilder uses whenever a
 * step must wait. If no factory is set, or the factory returns null, FallbackThreadBlocker is used
 * instead.
 */
using JetBrains.Annotations;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadPlatform.Tasks;

[PublicAPI]
[SuppressMessage("Contracts", "NODE1008:Namespace should match with directory.", Justification = "Этот класс не имеет смысла выносить в отдельный файл.")]
public static class CadTaskConfiguration
{
    [CanBeNull]
    internal static Func<IThreadBlocker>? ThreadBlockerFactory;

    public static void UseThreadBlocker(Func<IThreadBlocker> threadBlockerFactory)
    {
        ThreadBlockerFactory = threadBlockerFactory;
    }
}
