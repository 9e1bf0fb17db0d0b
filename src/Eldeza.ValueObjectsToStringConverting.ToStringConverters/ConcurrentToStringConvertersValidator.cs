/*
 * Checks, when it is constructed, that every editable type definition has a string converter in
 * the provider, and throws if any is missing. Its only member is the constructor, so resolving it
 * runs the check, against the provider's map of hand-written and generated converters.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentToStringConvertersValidator
{
    public ConcurrentToStringConvertersValidator(IConcurrentEditableTypeDefinitionProvider typeDefinitionProvider, IConcurrentToStringConvertersProvider toStringConvertersProvider)
    {
        Guard.ThrowIf.Argument.IsNull(toStringConvertersProvider);
        Guard.ThrowIf.Argument.IsNull(typeDefinitionProvider);
        // All definitions are checked before throwing, so one exception lists every missing type.
        List<Type> notFoundTypes = new();
        foreach (var typeDefinition in typeDefinitionProvider.TypeDefinitions.ToReadOnly())
        {
            if (toStringConvertersProvider.TryGetConverter(typeDefinition.ValueType, out _) == false)
            {
                notFoundTypes.Add(typeDefinition.ValueType);
            }
        }
        if (notFoundTypes.Any())
        {
            // Types are joined by a comma with no space; for example, two missing types give
            // "System.Int64,System.Single" in the message.
            string notFoundTypesText = string.Join(',', notFoundTypes);
            throw new ArgumentException($"ToString converters for {notFoundTypesText} not found");
        }
    }
}
