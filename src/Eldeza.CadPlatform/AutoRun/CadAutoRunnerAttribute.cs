/*
 * Marks a class but not its subclasses, and carries no data.
 */
using System;
using JetBrains.Annotations;

namespace Eldeza.CadPlatform.AutoRun
{
    [PublicAPI, AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class CadAutoRunnerAttribute : Attribute
    {
    }
}
