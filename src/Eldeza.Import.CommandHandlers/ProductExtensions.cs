/*
 * Attaches graphics to a repository product as instances of new graphic products. For static
 * graphics, each transformed shell becomes its own graphic product holding a compressed mesh and a
 * color. The shell's transformation is stored on the instance placed under the parent. For
 * parametric graphics, each model becomes a graphic product carrying its data and color, plus one
 * variable family for each variable whose value is not set by a function. That instance gets no
 * transformation here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Mesh;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ServerUtils.ParametricGraphics;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Eldeza.Import.CommandHandlers;

internal static class ProductExtensions
{
    internal static void AddStaticGraphic(this IProduct product, RepositoryWriteAccess writeAccess,
        Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.Mesh.TransformedShellEntity> transformedEntities)
    {
        // The list is a struct, so its validity is checked instead of null. Both checks run before
        // the loop, so nothing is written for a bad argument, and an empty list adds nothing.
        Guard.ThrowIf.Argument.IsStructNotInitialized(transformedEntities.IsValid, nameof(transformedEntities));
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));

        foreach (var transformedEntity in transformedEntities)
        {
            // One product per shell, all under the same localized name. A parent with three shells
            // gets three graphic products and three instances.
            var staticGraphicProduct = writeAccess.NewNamedProduct(
                Import.CommandHandlers.Resources.Strings.StaticGraphic,
                ProductKind.Graphic);

            staticGraphicProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            var staticGraphicFacade = staticGraphicProduct.AddFamilyOrThrow<IStaticGraphicCompressible>().EditableFacade();

            // The mesh's faces are triangle indices already, so it is compressed whole.
            var compressedMesh = MeshCompression.MeshCompressor.ToCompressedMesh(transformedEntity.Entity.Mesh);

            staticGraphicFacade
                .SetProperty(m => m.CompressedMesh, compressedMesh)
                .SetProperty(m => m.Color, transformedEntity.Entity.Color);

            // The transformation goes on the instance, not on the graphic product, so the
            // compressed mesh is stored without it.
            product.NewProductInstance(staticGraphicProduct).GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                .SetProperty(m => m.Transformation, transformedEntity.Transformation);
        }
    }

    internal static void AddParametricGraphic(this IProduct product, RepositoryWriteAccess writeAccess,
        IVariableFamilyFactory variableFamilyFactory,
        Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.Import.Commands.AddTransformedMeshesCommand.ParametricModel> parametricModels)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(parametricModels.IsValid, nameof(parametricModels));
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsNull(variableFamilyFactory, nameof(variableFamilyFactory));

        foreach (var parametricModel in parametricModels)
        {
            var parametricGraphicProduct = NewParametricGraphicProduct(writeAccess, variableFamilyFactory, parametricModel);

            // Unlike the static case, no transformation is set on this instance; the model's data
            // and variables travel on the graphic product.
            product.NewProductInstance(parametricGraphicProduct);
        }
    }

    private static IProduct NewParametricGraphicProduct(RepositoryWriteAccess writeAccess,
                                                        IVariableFamilyFactory variableFamilyFactory,
                                                        Commands.AddTransformedMeshesCommand.ParametricModel
                                                            parametricModel)
    {
        var parametricGraphicProduct =
            writeAccess.NewNamedProduct(parametricModel.PartName, ProductKind.Graphic);

        parametricGraphicProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
        var parametricGraphicFamily = parametricGraphicProduct.AddFamilyOrThrow<IParametricGraphic>();
        var parametricGraphicFacade = parametricGraphicFamily.EditableFacade();

        parametricGraphicFacade
            .SetProperty(p => p.Data, parametricModel.Data)
            .SetProperty(p => p.Color, parametricModel.Color);

        AddVariablesFamilies(variableFamilyFactory, parametricGraphicProduct, parametricModel.ParametricGraphicVariables);

        return parametricGraphicProduct;
    }

    private static void AddVariablesFamilies(IVariableFamilyFactory variableFamilyFactory, IProduct parametricGraphicProduct,
        IReadOnlyList<Eldeza.CommonValueObjects.ParametricGraphicVariable> parametricGraphicVariables)
    {
        foreach (var parametricGraphicVariable in parametricGraphicVariables)
        {
            // A variable whose value comes from a function gets no family, so no value is stored
            // for it on the product.
            if (parametricGraphicVariable.ValueSetByFunction())
            {
                continue;
            }

            var variableFamilyDescription = variableFamilyFactory.CreateVariableFamily(parametricGraphicVariable);

            // A family that cannot be added stops the whole call with an exception rather than
            // skipping that variable.
            if (!parametricGraphicProduct.TryAddFamily(variableFamilyDescription.AsReadOnly(), out var variableFamily))
            {
                throw new InvalidOperationException($"Can't add family {Eldeza.ModelsRepository.BasicData.Resources.Strings.ParametricGraphic} to product");
            }

            // The value is written to the family's first property. First throws if the family has
            // no properties, which surfaces as an exception here rather than a silently missing
            // value.
            var property = variableFamily.GetProperties().First();
            // The property is unlocked before its value is written, where the description lets its lock change (a
            // custom property's lock is fixed in this build).
            Eldeza.ModelsRepository.ObjectsProperties.PropertyInstanceCopier.TrySetLockState(property, true);
            property.SetUntypedValue(parametricGraphicVariable.Value);
        }
    }
}
