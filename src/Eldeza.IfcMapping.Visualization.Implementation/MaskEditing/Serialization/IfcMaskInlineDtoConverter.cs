/*
 * Serializer for mask inlines that builds two lookup tables from the injected dependency
 * converters, one keyed by DependencyType and one keyed by DtoType. A converter can then be found
 * either from a live dependency's type when serializing, or from a DTO's type when reading data
 * back.
 */
using System;
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;


namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization;

using IfcMaskInlineSerializer = Eldeza.ExpressionEditor.Visualization.Serialization.AtomicInlineSerializerBase<IfcMaskInline, IfcMaskInlineDto>;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcMaskInlineDtoConverter: IfcMaskInlineSerializer {

    private readonly ConstantDictionary<Type, IIfcMaskDependencyDtoConverter> _converterByDependencyType;
    private readonly ConstantDictionary<Type, IIfcMaskDependencyDtoConverter> _converterByDtoType;

    /// <summary>
    /// The base serializer receives an empty collection.
    /// </summary>
    public IfcMaskInlineDtoConverter(IReadOnlyList<IIfcMaskDependencyDtoConverter> dependencyConverters)
        : base([]) {

        ThrowIf.Argument.IsNull(dependencyConverters, nameof(dependencyConverters));

        // Each converter's type property is read once here. The tables are then fixed for the
        // lifetime of this instance.
        _converterByDependencyType = dependencyConverters.ToConstantDictionary(converter => converter.DependencyType);
        _converterByDtoType = dependencyConverters.ToConstantDictionary(converter => converter.DtoType);
    }

}
