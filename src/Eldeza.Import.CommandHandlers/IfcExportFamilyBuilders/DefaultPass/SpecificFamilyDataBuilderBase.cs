using System;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.DefaultPass;

/// <summary>
/// Represents a base <see cref="ISpecificFamilyDataBuilder" />.
/// </summary>
/// <typeparam name="TFamily">The predefined families mapping type.</typeparam>
/// <seealso cref="ISpecificFamilyDataBuilder" />
/// <seealso cref="ISpecificProductFamilyBuildingHandler" />
/// <seealso cref="ISpecificInstanceFamilyBuildingHandler" />
internal abstract class SpecificFamilyDataBuilderBase<TFamily> : ISpecificFamilyDataBuilder
    where TFamily : class, IPredefinedFamilyFacade
{
    /// <summary>
    /// Modify the specified type information builder with data from a family instance.
    /// </summary>
    /// <param name="facade">The family instance facade.</param>
    /// <param name="builder">The type information builder for modification.</param>
    protected abstract void SetData(TFamily facade, ObjectTypeDataTransferObjectBuilder builder);

    /// <summary>
    /// Modify the specified instance information builder with data from a family instance.
    /// </summary>
    /// <param name="readAccess">The repository read access.</param>
    /// <param name="facade">The family instance facade.</param>
    /// <param name="builder">The instance builder for modification.</param>
    /// <param name="ifcProjectDtoBuilder">The project instance information builder for modification.</param>
    protected abstract void SetData(IRepositoryReadAccess readAccess, TFamily facade,
        ObjectInstanceDataTransferObjectBuilder builder,
        IfcProjectDataTransferObjectBuilder ifcProjectDtoBuilder);

    /// <inheritdoc />
    public Type FacadeType => typeof(TFamily);

    /// <inheritdoc />
    void ISpecificProductFamilyBuildingHandler.Handle(IReadOnlyPredefinedFamily family,
        ObjectTypeDataTransferObjectBuilder builder)
    {
        Guard.ThrowIf.Argument.IsNull(builder);
        Guard.ThrowIf.Argument.IsNull(family);

        // The untyped family is viewed through the facade type this builder declares in
        // FacadeType; callers are expected to route only matching families here.
        SetData(family.As<TFamily>(), builder);
    }

    /// <inheritdoc />
    void ISpecificInstanceFamilyBuildingHandler.Handle(IRepositoryReadAccess readAccess,
        IReadOnlyPredefinedFamily family,
        ObjectInstanceDataTransferObjectBuilder instanceBuilder,
        IfcProjectDataTransferObjectBuilder exportResultBuilder)
    {
        // All four arguments are checked before any data is touched, so a derived SetData can rely
        // on them being non-null.
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(exportResultBuilder);
        Guard.ThrowIf.Argument.IsNull(instanceBuilder);
        Guard.ThrowIf.Argument.IsNull(family);

        // This explicit interface method forwards to the protected overload, so derived builders
        // only implement the two SetData methods.
        SetData(readAccess, family.As<TFamily>(), instanceBuilder, exportResultBuilder);
    }
}
