/*
 * Builds the description of one predefined-family facade property. It reads the property's
 * FamilyPropertyAttribute and picks the stored type, which is the
 * PropertySerializedTypeAttribute's type or else the declared type. It then fetches that type's
 * definition from the type definition schema and a resource manager for the property, and hands
 * all of them to PredefinedFamilyPropertyDescription, which resolves the localized strings. Each
 * call builds a new description, and nothing is cached here.
 */
using System.Reflection;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Implementation.DataSchema;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ResourceHelpers;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed partial class PredefinedFamilyPropertyDescriptionProvider
    : IPredefinedFamilyPropertyDescriptionProvider
{
    /// <summary>
    /// Maps a stored CLR type to its type definition; every GetDescription call goes through it.
    /// </summary>
    private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
    private readonly IConcurrentResourceManagerProvider _resourceManagerProvider;

    public PredefinedFamilyPropertyDescriptionProvider(
        IConcurrentTypeDefinitionSchema typeDefinitionSchema,
        IConcurrentResourceManagerProvider resourceManagerProvider)
    {
        // Both dependencies are checked before either is stored, so construction either fails
        // outright or yields a provider with both set.
        ThrowIf.Argument.IsNull(resourceManagerProvider, nameof(resourceManagerProvider));
        ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));

        _typeDefinitionSchema = typeDefinitionSchema;
        _resourceManagerProvider = resourceManagerProvider;
    }

    /// <summary>
    /// The property must carry FamilyPropertyAttribute or this throws.
    /// </summary>
    public IPredefinedFamilyPropertyDescription GetDescription(
        IFamilyDescription familyDescription,
        System.Reflection.PropertyInfo property)
    {
        // familyDescription is only passed on here; the description's constructor checks it again.
        ThrowIf.Argument.IsNull(property, nameof(property));
        ThrowIf.Argument.IsNull(familyDescription, nameof(familyDescription));

        var familyPropertyAttribute = property.GetCustomAttributeOrThrow<FamilyPropertyAttribute>();
        // A PropertySerializedTypeAttribute overrides the CLR type, so the type definition is
        // looked up for the stored type, not the declared one.
        var serializedValueType = property.GetCustomAttribute<PropertySerializedTypeAttribute>()?.Type
            ?? property.PropertyType;
        // For example, a FamilyId property marked PropertySerializedType(typeof(InstanceId)) makes
        // this ask for the InstanceId definition, not FamilyId's.
        var typeDefinition = _typeDefinitionSchema.GetTypeDefinition(serializedValueType);
        // Resources are resolved per property, so a property's names come from its own declaring
        // assembly.
        var resourceManager = _resourceManagerProvider.Provide(property);
        // The constructor throws when the name or category key does not resolve to a string, so
        // missing resources fail at this call, not on later reads.
        var description = new PredefinedFamilyPropertyDescription(
            familyDescription,
            property,
            familyPropertyAttribute,
            typeDefinition,
            resourceManager);
        return description;
    }
}
