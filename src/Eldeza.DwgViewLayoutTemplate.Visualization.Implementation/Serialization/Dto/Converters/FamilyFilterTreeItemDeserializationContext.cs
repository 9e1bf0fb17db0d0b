/*
 * Holds the family facade data and an optional clipboard item type used when deserializing family
 * filter tree items. The facade data is fixed at construction, while ClipboardItemType can be
 * reassigned later.
 */
using Eldeza.FamiliesExplorer.Interfaces;
using System;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters
{
    internal class FamilyFilterTreeItemDeserializationContext : IDeserializationContext
    {
        public FamilyFilterTreeItemDeserializationContext(IActualFamilyFacadesData actualFamilyFacadesData)
        {
            ActualFamilyFacadesData = actualFamilyFacadesData;
        }

        public IActualFamilyFacadesData ActualFamilyFacadesData { get; }

        public Type? ClipboardItemType { get; set; }
    }
}
