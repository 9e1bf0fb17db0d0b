/*
 * Hands out one custom family description per parametric graphic variable name, reusing existing
 * descriptions. At construction it scans the repository's root family descriptions for those built
 * from a parametric graphic and keys them by the name of their single property. Later calls return
 * the cached entry for a name and build a new description only when the name is absent. Names
 * compare case-sensitively, so "Width" and "width" get separate families.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Extensions;

namespace Eldeza.ServerUtils.ParametricGraphics;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed partial class VariableFamilyFactory : IVariableFamilyFactory
{
    private readonly Dictionary<string, ICustomFamilyDescription> _existingVariablesFamilyDescriptions;

    private readonly TypeDefinitionId _doubleTypeDefinitionId;

    private readonly RepositoryWriteAccess _writeAccess;

    public VariableFamilyFactory(
        IConcurrentTypeDefinitionSchema typeDefinitionSchema, RepositoryWriteAccess writeAccess)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));

        _doubleTypeDefinitionId = typeDefinitionSchema.GetTypeDefinition(typeof(double)).TypeDefinitionId;
        _writeAccess = writeAccess;
        // The cache is filled only here, so root descriptions that other code creates in the
        // repository afterwards are not picked up by this instance.
        _existingVariablesFamilyDescriptions = GetExistingVariablesFamilyDescriptions(writeAccess);
    }

    public ICustomFamilyDescription CreateVariableFamily(
        ParametricGraphicVariable variable)
    {
        Guard.ThrowIf.Argument.IsNull(variable, nameof(variable));
        return _existingVariablesFamilyDescriptions.GetOrAdd(
            variable.Name, () => CreateVariableFamilyDescription(variable));
    }

    private static Dictionary<string, ICustomFamilyDescription> GetExistingVariablesFamilyDescriptions(
        RepositoryWriteAccess writeAccess)
    {
        var result = new Dictionary<string, ICustomFamilyDescription>();

        var cloningRepositoryAccess = writeAccess.GetCloningRepositoryAccess();
        var familyDescriptions = cloningRepositoryAccess
            .GetRootObjects<ICustomFamilyDescription>(ObjectAccessStrategy.Any);

        foreach (var familyDescription in familyDescriptions)
        {
            var isParameterValue = familyDescription.OptionType == CustomOptionType.FromParametricGraphic
                                   && familyDescription.Name.Equals(Strings.ParametricGraphic, StringComparison.Ordinal);
            // Descriptions for which TryGetSingle finds no single property are skipped, since no
            // variable name can be taken from them. When two descriptions share a name, TryAdd
            // keeps the first one.
            if (isParameterValue &&
                familyDescription.Properties.TryGetSingle(out var propertyDescription))
            {
                var variableName = propertyDescription.Name;
                result.TryAdd(variableName, familyDescription);
            }
        }

        return result;
    }
}
