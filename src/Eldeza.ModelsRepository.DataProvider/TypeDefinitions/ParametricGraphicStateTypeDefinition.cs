/*
 * Defines ParametricGraphicState as a field type kept out of custom families; new fields hold an
 * empty connection-point dictionary and Area.Default.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
[SuppressMessage("Analysis", "CA1812", Justification = "Via TypeDefinitionProvider")]
internal sealed class ParametricGraphicStateTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(ParametricGraphicState);

    /// <summary>
    /// Expression-bodied, so each read creates a new converter instead of reusing one instance.
    /// </summary>
    public IDtoConverter DtoConverter => new ParametricGraphicStateConverter();

    public string LocalizedName { get; } = Resources.Strings.ParametricGraphicState;

    public TypeDefinitionId TypeDefinitionId { get; } = new(new Guid("{85E1DA1F-5F38-4964-9531-0ED896B20550}"));

    public bool CanUseInCustomFamilies => false;

    public IDataField CreateField()
    {
        // A new dictionary is built on each call, so no two fields share one connection-point map.
        return new DataField<ParametricGraphicState>(new ParametricGraphicState(
            new Dictionary<string, ConnectionPointInfo>(), Area.Default));
    }
}
