/*
 * Converts the string-based definitions DTO into typed definitions. Classes are built first,
 * because the per-class property sets look them up by name. Each property set's entries then yield
 * both the set's property list and, where a type name is given, a type constraint. Two builders
 * collect these and are sealed into constant collections for the final record.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.IfcMapping.Visualization;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.IfcMapping.StandardDefinitions;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class IfcStandardDefinitionsDtoConverter : IIfcStandardDefinitionsDtoConverter
{
    public IfcStandardDefinitions FromDto(IfcStandardDefinitionsDto dto)
    {
        Guard.ThrowIf.Argument.IsNull(dto);

        var classes = dto.ClassFullNamesByName.Select(pair => new IfcClassInfo(pair.Key, pair.Value))
                                              .ToConstantDictionary(classInfo => new IfcObjectClass(classInfo.Name));

        // Standard properties belong to no property set, hence the empty Optional.
        var standardProperties = dto.StandardProperties.Select(propertyName => new IfcPropertyInfo(Optional<IfcPropertySetInfo>.None, propertyName))
                                                       .ToConstantSet();

        // Each class name is resolved through the classes dictionary built above, so it must be
        // one of the DTO's class names.
        var propertySetsByClass = dto.PropertySetsByClass.ToConstantDictionary(pair => classes[new IfcObjectClass(pair.Key)],
                                                                               pair => pair.Value.Select(propertySetName => new IfcPropertySetInfo(propertySetName))
                                                                                                 .ToConstantSet());

        var propertiesOfSetBuilder = ConstantDictionary.CreateBuilder<IfcPropertySetInfo, ConstantSet<IfcPropertyInfo>>();

        var propertyTypeConstraintsBuilder = ConstantDictionary.CreateBuilder<IfcPropertyInfo, IfcTypeInfo>();

        foreach (var (propertySetName, propertyTypeNameByPropertyName) in dto.PropertyTypesByPropertySet)
        {
            var propertySet = new IfcPropertySetInfo(propertySetName);

            var propertyInfoSetBuilder = ConstantSet.CreateBuilder<IfcPropertyInfo>();

            foreach (var (propertyName, propertyTypeName) in propertyTypeNameByPropertyName)
            {
                var propertyInfo = new IfcPropertyInfo(propertySet, propertyName);

                propertyInfoSetBuilder.Add(propertyInfo);

                // A null type name still lists the property in its set but adds no constraint: a
                // set with A:"IfcLabel" and B:null yields properties A and B, but a constraint
                // only for A.
                if (propertyTypeName is not null)
                {
                    propertyTypeConstraintsBuilder.Add(propertyInfo, new IfcTypeInfo(propertyTypeName));
                }
            }

            propertiesOfSetBuilder.Add(propertySet, propertyInfoSetBuilder.MoveToConstant());
        }

        // The sets, by name and by class, join the standard properties in StandardIfcProperties,
        // while the constraints stay separate.
        return new IfcStandardDefinitions(classes, new StandardIfcProperties(standardProperties, propertiesOfSetBuilder.MoveToConstant(), propertySetsByClass), propertyTypeConstraintsBuilder.MoveToConstant());
    }
}
