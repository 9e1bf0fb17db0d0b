// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's custom object class register.
using System;
using System.Collections.Generic;

namespace Prisarix.CadInterop.Objects.CustomObjects
{
    /// <summary>
    /// Registers custom database object classes.
    /// </summary>
    public sealed class CadDbObjectInheritorRegister
    {
        private readonly List<CadObjectDescriptor> _descriptors = new();

        /// <summary>The classes registered so far, in registration order.</summary>
        public IReadOnlyList<CadObjectDescriptor> Descriptors => _descriptors;

        /// <summary>Registers a custom database object class under its class name.</summary>
        public CadObjectDescriptor AddCadDbObjectInheritor(Type objectType, string? dwgClassName) => Add(objectType, dwgClassName);

        /// <summary>Registers a custom drawing entity class under its class name.</summary>
        public CadObjectDescriptor AddCadDbEntityInheritor(Type entityType, string? dwgClassName) => Add(entityType, dwgClassName);

        private CadObjectDescriptor Add(Type type, string? dwgClassName)
        {
            var descriptor = new CadObjectDescriptor(type ?? throw new ArgumentNullException(nameof(type)), dwgClassName);
            _descriptors.Add(descriptor);
            return descriptor;
        }
    }
}
