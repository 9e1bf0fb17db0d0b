/*
 * Marker attribute for classes that the grip-provider registrator discovers and registers.
 */
using System;

namespace Eldeza.ModelsRepository.Graph.Adjusting
{
    [AttributeUsage(AttributeTargets.Class)]
    sealed class AxisFamilyGripProviderAttribute : Attribute
    {
        public AxisFamilyGripProviderAttribute() { }
    }
}
