// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's custom object snap manager.
using System;
using System.Collections.Generic;

namespace Prisarix.CadInterop.CustomOsnapMode
{
    /// <summary>
    /// Registers custom object snap modes on custom entity classes.
    /// </summary>
    public sealed class CustomOsnapManager
    {
        private readonly List<(CadObjectDescriptor Descriptor, ICustomOsnapMode Mode)> _modes = new();

        /// <summary>The snap modes added now, each with the entity class it belongs to.</summary>
        public IReadOnlyList<(CadObjectDescriptor Descriptor, ICustomOsnapMode Mode)> Modes => _modes;

        /// <summary>Adds a snap mode to an entity class.</summary>
        public void AddCustomOsnapMode(CadObjectDescriptor descriptor, ICustomOsnapMode osnapMode)
            => _modes.Add((descriptor ?? throw new ArgumentNullException(nameof(descriptor)),
                osnapMode ?? throw new ArgumentNullException(nameof(osnapMode))));

        /// <summary>Removes a snap mode added before.</summary>
        public void RemoveCustomOsnapMode(ICustomOsnapMode osnapMode) => _modes.RemoveAll(m => ReferenceEquals(m.Mode, osnapMode));
    }
}
