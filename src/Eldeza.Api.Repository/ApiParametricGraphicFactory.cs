/*
 * Turns an ApiParametricGraphicDefinition into a graphic product inside a write access.
 * CreateParametricGraphicProduct adds a space graphic model family and a parametric graphic family
 * holding the definition's data and color. It then adds one custom family for each variable that
 * is not set by a function. The type definition schema resolved at construction is combined with
 * the caller's write access in a VariableFamilyFactory built anew on each call, and
 * AddVariableFamily uses it for each variable.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.CommonValueObjects;
using Eldeza.ServerUtils.ParametricGraphics;
using Eldeza.Api.Repository.Components;

namespace Eldeza.Api.Repository;

public sealed class ApiParametricGraphicFactory
{
    readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;

    public ApiParametricGraphicFactory()
        : this(ApplicationScope.ResolverAccess)
    {
    }

    internal ApiParametricGraphicFactory(ComponentResolverAccess resolverAccess)
    {
        _typeDefinitionSchema = resolverAccess.Resolve<IConcurrentTypeDefinitionSchema>();
    }

    public IProduct CreateParametricGraphicProduct(RepositoryWriteAccess access, ApiParametricGraphicDefinition definition)
    {
        Guard.ThrowIf.Argument.IsNull(definition, nameof(definition));

        IProduct product = access.NewNamedProduct(definition.Name, ProductKind.Graphic);
        product.AddFamilyOrThrow<ISpaceGraphicModel>();
        IFamilyFacadePropertiesSetter<IParametricGraphic> parametricGraphic = product.AddFamilyOrThrow<IParametricGraphic>().EditableFacade();
        parametricGraphic.SetProperty(p => p.Data, definition.Data);
        parametricGraphic.SetProperty(p => p.Color, definition.Color);

        // A variable whose value is set by a function gets no family.
        var variableFamilyFactory = new VariableFamilyFactory(_typeDefinitionSchema, access);
        // An empty variable list yields a product with only the graphic model and parametric
        // graphic families.
        foreach (ParametricGraphicVariable variable in definition.Variables)
        {
            if (!variable.ValueSetByFunction())
                AddVariableFamily(variableFamilyFactory, product, variable);
        }
        return product;
    }

    /// <summary>
    /// Adds a family for the variable and sets its first property, unlocked, to the variable's value.
    /// </summary>
    static void AddVariableFamily(IVariableFamilyFactory variableFamilyFactory, IProduct product, ParametricGraphicVariable variable)
    {
        ICustomFamilyDescription familyDescription = variableFamilyFactory.CreateVariableFamily(variable);
        // A family that can't be added stops creation with an InvalidOperationException naming the
        // variable; the families added before it remain on the product.
        if (!product.TryAddFamily(familyDescription.AsReadOnly(), out ProductFamily productFamily))
            throw new InvalidOperationException($"Can't add parametric graphic variable '{variable.Name}'");
        // Only the first property of the new family gets the value, and First throws if the family
        // has no properties.
        IPropertyInstance propertyInstance = productFamily.GetProperties().First();
        propertyInstance.SetUnlock(true);
        propertyInstance.SetUntypedValue(variable.Value);
    }
}
