/*
 * Serializes a property mask substring as its property identity text plus its nested substring
 * DTOs. Reading back resolves an Entity argument starting from the parent entity found in the
 * context data under "SubstringParrentProperties". When the identity is not a Guid, it searches
 * the parent's first collection property for an entity whose named property matches
 * DropPropertyTo. When it is a Guid, it checks that the parent exposes a property descriptor named
 * by it. It then obtains the argument through GetOrCreateArgs and stores it in the context data
 * under "WithSubstringParrentProperties".
 */
namespace Eldeza.TableView.Visualization.Serialization.Dto.Converters;

using System.Collections;
using System.ComponentModel;
using Core.Container.Attributes;
using Core.Container.LifetimeScopes;
using ExpressionEditor.Visualization.Serialization.Dto.Converters;
using FamiliesExplorer.Interfaces.Entities;
using ModelsRepository.DataProvider;
using ModelsRepository.DataProvider.TypesConverters;
using Substrings.Creators;
using PropertyMaskSubstring = Substrings.PropertyMaskSubstring;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal class PropertyMaskSubstringDtoConverter : MaskSubstringDtoConverterBase<PropertyMaskSubstring, Entity?,
    PropertyMaskSubstringDto>
{
    /// <summary>
    /// Supplies the design-mode type descriptors used to enumerate properties on the parent entity
    /// and on collection items.
    /// </summary>
    private readonly ITypeDescriptorContextProvider _typeDescriptorContextProvider;

    public PropertyMaskSubstringDtoConverter(ITypeDescriptorContextProvider typeDescriptorContextProvider,
        IMaskSubstringCreator<Entity?, PropertyMaskSubstring> substringCreator) : base(substringCreator)
    {
        Guard.ThrowIf.Argument.IsNull(substringCreator);
        Guard.ThrowIf.Argument.IsNull(typeDescriptorContextProvider);

        this._typeDescriptorContextProvider = typeDescriptorContextProvider;
    }

    protected override PropertyMaskSubstringDto ToDto(PropertyMaskSubstring objInstance,
        Clipboard.ISerializationContext context)
    {
        Guard.ThrowIf.Argument.IsNull(objInstance);

        var result = new PropertyMaskSubstringDto
        {
            PropertyIdentity = objInstance.PropertyIdentity.ToString()
        };

        if (objInstance.NestedSubstrings.Count > 0)
        {
            result.NestedSubstrings = objInstance.NestedSubstrings.Select(x => Serialization.Elements.ToDto(x, context))
                .ToList();
        }

        return result;
    }

    protected override bool TryExtractValueArgsFromDto(PropertyMaskSubstringDto? dtoObject,
        Clipboard.ISerializationContext context, out Entity? args)
    {
        Guard.ThrowIf.Argument.IsNull(dtoObject);

        // A null identity throws. An unparseable one instead switches to the collection search
        // below.
        if (dtoObject.PropertyIdentity == null)
            throw new DtoWasNotInitException($"{nameof(PropertyMaskSubstringDto)}.{nameof(dtoObject.PropertyIdentity)}");

        var propertyIdentityParsed = Guid.TryParse(dtoObject.PropertyIdentity, out var propertyIdentity);

        if (!propertyIdentityParsed)
        {
            // Starts from the parent entity. If the context has none, args stays null and the
            // method still returns true.
            args = context.Data.Get<Entity?>("SubstringParrentProperties");

            if (args != null)
            {
                ICollection? collection = null;

                // Takes the first property whose type implements ICollection and whose value on
                // the parent is a non-null collection. Later collection properties are ignored.
                foreach (var element in this._typeDescriptorContextProvider
                         .GetForDesignMode(typeof(Entity)).Properties.Cast<PropertyDescriptor>())
                    if (typeof(ICollection).IsAssignableFrom(element.PropertyType))
                        if (element.GetValue(args) is ICollection elementCollection)
                        {
                            collection = elementCollection;
                            break;
                        }

                // Keeps items that are Entity objects, whose DropPropertyName property (read by
                // reflection on the descriptor's component type) converts to a string equal to
                // DropPropertyTo, and that expose at least one property descriptor. The first such
                // item replaces the parent as args. If none qualifies, args remains the parent.
                if (collection != null)
                    foreach (var item in from object item in collection
                             where item is Entity
                             let type = this._typeDescriptorContextProvider
                                 .GetForDesignMode(typeof(Entity)).ComponentType
                             let dropPropertyNameArgs =
                                 type.GetProperty(dtoObject.DropPropertyName!)?.GetValue(item, null)
                             where Convert.ToString(dropPropertyNameArgs) == dtoObject.DropPropertyTo
                             let dropPropertyDescriptors = this._typeDescriptorContextProvider
                                 .GetForDesignMode(typeof(PropertyDescriptor))
                                 .GetProperties(item)
                             where dropPropertyDescriptors.Count > 0
                             select item)
                    {
                        args = (Entity)item;
                        break;
                    }
            }

            // Success is reported whether or not a matching item was found.
            return true;
        }

        args = context.Data.Get<Entity?>("SubstringParrentProperties");

        // Without a parent, the result is always false. For an identity that differs from
        // Identity.Empty, args is still filled with a typed entity built from the Guid.
        if (args == null)
        {
            if (Identity.Empty != propertyIdentity)
            {
                args = NewGuidOfTypedEntityHelper.GetTypedEntity(typeof(Entity), propertyIdentity);

                return false;
            }

            return false;
        }

        // The descriptor is looked up by the Guid's default string form, lowercase hyphenated
        // digits.
        var dropPropertyDescriptor = this._typeDescriptorContextProvider.GetForDesignMode(typeof(PropertyDescriptor))
            .GetProperties(args)[propertyIdentity.ToString()];

        // If the parent has no property with that name, the parent itself is returned as the
        // argument with success.
        if (dropPropertyDescriptor == null) return true;

        args = GetOrCreateArgs(args, propertyIdentity);

        context.Data.Add("WithSubstringParrentProperties", args);

        return true;
    }
}
