/*
 * Precomputes, once at construction, which family facades each GraphicalLayoutKind requires and
 * which it forbids, then serves both lists by dictionary lookup. The rules come from
 * ObligatoryFamilyFacadesAttribute and ForbiddenFamilyFacadesAttribute placed on the enum members.
 * Each listed facade type is resolved through the facade schema to its FacadeId. Because every
 * enum value is processed up front, any failure in resolving a listed type surfaces in the
 * constructor rather than on a later query.
 */
using System;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

namespace Eldeza.ModelsRepository.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    sealed class ConcurrentGraphicalLayoutConstraintsProvider : IConcurrentGraphicalLayoutConstraintsProvider
    {
        public ConcurrentGraphicalLayoutConstraintsProvider(
            IConcurrentFamilyFacadeSchema schema)
        {
            Guard.ThrowIf.Argument.IsNull(schema);
            _constraintsByGraphicalLayouts = GetConstraints(schema);
        }

        public ConstantList<FamilyFacadeId> GetObligatoryFacades(GraphicalLayoutKind graphicalLayoutKind) =>
            _constraintsByGraphicalLayouts[graphicalLayoutKind].ObligatoryFacades;

        public ConstantList<FamilyFacadeId> GetForbiddenFacades(GraphicalLayoutKind graphicalLayoutKind) =>
            _constraintsByGraphicalLayouts[graphicalLayoutKind].ForbiddenFacades;

        private static ConstantDictionary<GraphicalLayoutKind, Constraints> GetConstraints(
            IConcurrentFamilyFacadeSchema schema)
        {
            var builder = ConstantDictionary.CreateBuilder<GraphicalLayoutKind, Constraints>();
            // Every defined enum value gets an entry, even one without either attribute; in that
            // case both of its lists are empty.
            foreach (GraphicalLayoutKind graphicalLayout in Enum.GetValues<GraphicalLayoutKind>())
            {
                ConstantList<FamilyFacadeId> obligatoryConstraints =
                    BuildConstraints(schema, GetObligatoryTypes(graphicalLayout));
                ConstantList<FamilyFacadeId> forbiddenConstraints =
                    BuildConstraints(schema, GetForbiddenTypes(graphicalLayout));
                builder.Add(
                    graphicalLayout,
                    new Constraints(
                        obligatoryConstraints,
                        forbiddenConstraints));
            }

            return builder.MoveToConstant();
        }

        /// <summary>
        /// Maps each type, in order, to the FacadeId of its predefined family description. The cast
        /// throws InvalidCastException if the schema returns a description that does not implement
        /// IFamilyFacadeIdProvider.
        /// </summary>
        private static ConstantList<FamilyFacadeId> BuildConstraints(
            IConcurrentFamilyFacadeSchema schema,
            ReadOnlyList<Type> constraintTypes) =>
            constraintTypes
                .ToConstantList(
                    constraintType =>
                        ((IFamilyFacadeIdProvider)
                            schema.GetPredefinedFamilyDescription(constraintType)).FacadeId);

        private static ReadOnlyList<Type> GetObligatoryTypes(GraphicalLayoutKind graphicalLayoutKind)
        {
            // Reflection finds the enum field by its name. The DeclaringType filter discards
            // same-named members inherited from System.Enum; for example, a value named ToString
            // would otherwise also match the inherited method.
            var enumValueInfo = typeof(GraphicalLayoutKind)
                .GetMember(graphicalLayoutKind.ToString()).FirstOrDefault(
                    m => m.DeclaringType == typeof(GraphicalLayoutKind));
            Guard.ThrowIf.Variable.IsNull(enumValueInfo, $"Enum value member info was not found for {graphicalLayoutKind}");

            // Attributes are read with inherit set to false, and only the first match is used.
            // Without the attribute the kind has no obligatory facades.
            return enumValueInfo
                        .GetCustomAttributes(typeof(ObligatoryFamilyFacadesAttribute), false)
                        .FirstOrDefault() is ObligatoryFamilyFacadesAttribute attribute
                   ? attribute.FamilyFacadeTypes
                   : Array.Empty<Type>();
        }

        /// <summary>
        /// Mirrors GetObligatoryTypes but reads ForbiddenFamilyFacadesAttribute, so an enum member
        /// without it forbids nothing.
        /// </summary>
        private static ReadOnlyList<Type> GetForbiddenTypes(GraphicalLayoutKind graphicalLayoutKind)
        {
            var enumValueInfo = typeof(GraphicalLayoutKind)
                .GetMember(graphicalLayoutKind.ToString()).FirstOrDefault(
                    m => m.DeclaringType == typeof(GraphicalLayoutKind));
            Guard.ThrowIf.Variable.IsNull(enumValueInfo, $"Enum value member info was not found for {graphicalLayoutKind}");

            return enumValueInfo
                        .GetCustomAttributes(typeof(ForbiddenFamilyFacadesAttribute), false)
                        .FirstOrDefault() is ForbiddenFamilyFacadesAttribute attribute
                   ? attribute.FamilyFacadeTypes
                   : Array.Empty<Type>();
        }

        private readonly ConstantDictionary<GraphicalLayoutKind, Constraints> _constraintsByGraphicalLayouts;

        private readonly record struct Constraints(
            ConstantList<FamilyFacadeId> ObligatoryFacades,
            ConstantList<FamilyFacadeId> ForbiddenFacades);
    }
}
