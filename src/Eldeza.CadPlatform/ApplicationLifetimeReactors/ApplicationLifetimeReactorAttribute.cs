/*
 * Marks a class for lifetime handling; it is not inherited by subclasses and holds no data.
 */
using System;

namespace Eldeza.CadPlatform.ApplicationLifetimeReactors
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ApplicationLifetimeReactorAttribute : Attribute
    {
    }
}
