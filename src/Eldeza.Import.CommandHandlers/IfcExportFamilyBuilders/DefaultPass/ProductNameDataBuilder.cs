/*
 * Fills names from a product-name family in two places: the instance name on the instance builder
 * and the type name on an object-type transfer-object builder. Both use ??=, so a name that is
 * already set stays in place.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.DefaultPass;

/// <summary>
/// A <see cref="IProductName"/> family data builder.
/// </summary>
[DefaultAttributesFamilyDataBuilder]
internal sealed class ProductNameDataBuilder : DefaultAttributesFamilyDataBuilderBase<IProductName>
{
    /// <inheritdoc/>
    protected override void SetData(InstanceFamilyBuildingContext context, IProductName facade)
    {
        ThrowIf.Argument.IsNull(context);
        ThrowIf.Argument.IsNull(facade);

        var instanceBuilder = context.InstanceBuilder;
        // A null InstanceName takes the facade's name; any other value, even an empty string, is
        // left as it is.
        instanceBuilder.InstanceName ??= facade.Name;
    }

    /// <inheritdoc/>
    protected override void SetData(IProductName facade, ObjectTypeDataTransferObjectBuilder builder)
    {
        ThrowIf.Argument.IsNull(builder);
        ThrowIf.Argument.IsNull(facade);

#pragma warning disable CS0618 // The type is Internal
        // TypeName is marked obsolete, so the CS0618 warning is suppressed only around this one
        // assignment.
        builder.TypeName ??= facade.Name;
#pragma warning restore CS0618 // The type is Internal
    }
}
