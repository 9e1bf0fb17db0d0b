/*
 * Builds IfcFamilyInfo values, each pairing a predefined family description with a small set of
 * property values keyed by field id. There is one public method per family kind. The constructor
 * creates one private creator for each kind. Each creator asks the schema once for the family
 * description of its facade interface, and asks the field id provider once for the ids of the
 * facade properties it fills. After that, each Create call only packs the given values into a
 * ConstantDictionary under those ids and wraps it with the stored description. All of this state
 * sits in readonly fields set during construction.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.GraphicPrimitives.DTO;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Services;
using Eldeza.ObjectsClassification;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics.CodeAnalysis;
using Guard;
using Eldeza.Utils;

namespace Eldeza.IfcStructureBuilding.IfcObjectInfo.Families
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentIfcFamilyCreator
        : IConcurrentIfcFamilyCreator
    {
        /// <summary>
        /// Both dependencies are used only here, while the inner creators are being built. Any
        /// failure to resolve a facade description or a field id therefore surfaces when this
        /// object is constructed, not on first use.
        /// </summary>
        public ConcurrentIfcFamilyCreator(
            IConcurrentFamilyFacadeSchema familyFacadeSchema,
            IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
        {
            ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
            ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));

            // The seven creators are independent of each other, so their order of construction
            // does not matter.
            _productNameFamilyCreator = new ProductNameFamilyCreator(familyFacadeSchema, fieldIdProvider);
            _ifcGlobalIdFamilyCreator = new IfcGlobalIdFamilyCreator(familyFacadeSchema, fieldIdProvider);
            _importedProductKindFamilyCreator = new ImportedProductKindFamilyCreator(familyFacadeSchema, fieldIdProvider);
            _classificationFamilyCreator = new ClassificationFamilyCreator(familyFacadeSchema, fieldIdProvider);
            _buildingFamilyCreator = new BuildingFamilyCreator(familyFacadeSchema, fieldIdProvider);
            _levelFamilyCreator = new LevelFamilyCreator(familyFacadeSchema, fieldIdProvider);
            _placementFamilyCreator = new PlacementFamilyCreator(familyFacadeSchema, fieldIdProvider);
        }

        public IfcFamilyInfo CreateProductNameFamily(string name)
        {
            // A null name is rejected here before the call is delegated. The inner creator repeats
            // the same check.
            ThrowIf.Argument.IsNull(name, nameof(name));

            return _productNameFamilyCreator.Create(name);
        }

        public IfcFamilyInfo CreateIfcGlobalIdFamily(IfcGuid ifcGlobalId)
        {
            // No check is made here. CreateFromPropertyValue rejects a null value before the
            // family is built.
            return _ifcGlobalIdFamilyCreator.Create(ifcGlobalId);
        }

        public IfcFamilyInfo CreateImportedProductKindFamily()
        {
            // No input is taken. Every family produced here records ProductKind.Imported under the
            // product-kind field.
            return _importedProductKindFamilyCreator.Create();
        }

        /// <summary>
        /// Unlike the single-value methods, no null check is applied to classification or
        /// discipline. Both are stored as entries of one two-entry dictionary.
        /// </summary>
        public IfcFamilyInfo CreateClassificationFamily(Classification classification, Discipline discipline)
        {
            return _classificationFamilyCreator.Create(classification, discipline);
        }

        public IfcFamilyInfo CreateBuildingFamily(string buildingName)
        {
            ThrowIf.Argument.IsNull(buildingName, nameof(buildingName));

            return _buildingFamilyCreator.Create(buildingName);
        }

        /// <summary>
        /// Only the names are checked here. The level's size comes from the boundary, as traced in
        /// LevelFamilyCreator.Create.
        /// </summary>
        public IfcFamilyInfo CreateLevelFamily(
            string levelName,
            string levelLabel,
            Boundary boundary)
        {
            ThrowIf.Argument.IsNull(levelName, nameof(levelName));
            ThrowIf.Argument.IsNull(levelLabel, nameof(levelLabel));

            return _levelFamilyCreator.Create(levelName, levelLabel, boundary);
        }

        public IfcFamilyInfo CreatePlacementFamily(TransformationMatrix transformation)
        {
            ThrowIf.Argument.IsNull(transformation, nameof(transformation));

            return _placementFamilyCreator.Create(transformation);
        }

        #region Inner classes

        /// <summary>
        /// Fills only the BuildingName field of the IBuilding facade. The base constructor looks up
        /// the IBuilding family description.
        /// </summary>
        private sealed class BuildingFamilyCreator
            : PredefinedFamilyCreator
        {
            public BuildingFamilyCreator(
                IConcurrentFamilyFacadeSchema familyFacadeSchema,
                IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
                : base(familyFacadeSchema, typeof(IBuilding))
            {
                ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
                ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));

                // The lambda only selects which facade property the provider resolves to a field
                // id. It is resolved once here and then reused by every Create call.
                _buildingNameId = fieldIdProvider.FromPredefinedFacade((IBuilding f) => f.BuildingName);
            }

            public IfcFamilyInfo Create(string buildingName)
            {
                ThrowIf.Argument.IsNull(buildingName, nameof(buildingName));

                return CreateFromPropertyValue(_buildingNameId, buildingName);
            }

            private readonly DataValueFieldId _buildingNameId;
        }

        private sealed class ClassificationFamilyCreator
            : PredefinedFamilyCreator
        {
            public ClassificationFamilyCreator(
                IConcurrentFamilyFacadeSchema familyFacadeSchema,
                IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
                : base(familyFacadeSchema, typeof(IClassification))
            {
                ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
                ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));

                // The two ids are resolved separately. This lets one family carry both the
                // classification and its discipline.
                _classificationId = fieldIdProvider.FromPredefinedFacade((IClassification f) => f.Classification);
                _disciplineId = fieldIdProvider.FromPredefinedFacade((IClassification f) => f.Discipline);
            }

            public IfcFamilyInfo Create(Classification classification, Discipline discipline)
            {
                // Each value is cast to object so that both entries fit the dictionary's
                // DataValueFieldId-to-object type.
                return CreateFromPropertyValues(ConstantDictionary.Create(
                    (_classificationId, (object)classification),
                    (_disciplineId, (object)discipline)));
            }

            private readonly DataValueFieldId _classificationId;
            private readonly DataValueFieldId _disciplineId;
        }

        private sealed class IfcGlobalIdFamilyCreator
            : PredefinedFamilyCreator
        {
            public IfcGlobalIdFamilyCreator(
                IConcurrentFamilyFacadeSchema familyFacadeSchema,
                IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
                : base(familyFacadeSchema, typeof(IIfcGlobalId))
            {
                ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
                ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));

                _ifcGlobalIdId = fieldIdProvider.FromPredefinedFacade((IIfcGlobalId f) => f.IfcGlobalId);
            }

            public IfcFamilyInfo Create(IfcGuid ifcGlobalId)
            {
                return CreateFromPropertyValue(_ifcGlobalIdId, ifcGlobalId);
            }

            private readonly DataValueFieldId _ifcGlobalIdId;
        }

        private sealed class ImportedProductKindFamilyCreator
            : PredefinedFamilyCreator
        {
            public ImportedProductKindFamilyCreator(
                IConcurrentFamilyFacadeSchema familyFacadeSchema,
                IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
                : base(familyFacadeSchema, typeof(IProductCategorization))
            {
                ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
                ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));

                _productKindId = fieldIdProvider.FromPredefinedFacade((IProductCategorization f) => f.ProductKind);
            }

            public IfcFamilyInfo Create()
            {
                // ProductKind.Imported is the only value this creator ever writes.
                return CreateFromPropertyValue(_productKindId, ProductKind.Imported);
            }

            private readonly DataValueFieldId _productKindId;
        }

        private sealed class LevelFamilyCreator
            : PredefinedFamilyCreator
        {
            public LevelFamilyCreator(
                IConcurrentFamilyFacadeSchema familyFacadeSchema,
                IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
                : base(familyFacadeSchema, typeof(ILevel))
            {
                ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
                ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));

                // Six ids cover the label, the name, and the back and ahead extents along X and Y
                // of the ILevel facade.
                _levelLabelId = fieldIdProvider.FromPredefinedFacade((ILevel f) => f.Label);
                _levelNameId = fieldIdProvider.FromPredefinedFacade((ILevel f) => f.LevelName);
                _backXId = fieldIdProvider.FromPredefinedFacade((ILevel f) => f.BackX);
                _aheadXId = fieldIdProvider.FromPredefinedFacade((ILevel f) => f.AheadX);
                _backYId = fieldIdProvider.FromPredefinedFacade((ILevel f) => f.BackY);
                _aheadYId = fieldIdProvider.FromPredefinedFacade((ILevel f) => f.AheadY);
            }

            public IfcFamilyInfo Create(
                string levelName,
                string levelLabel,
                Boundary boundary)
            {
                ThrowIf.Argument.IsNull(levelName, nameof(levelName));
                ThrowIf.Argument.IsNull(levelLabel, nameof(levelLabel));

                // Back offsets are always Length.Default. Ahead offsets are the boundary's
                // extents. For example, MinX 2, MaxX 10, MinY 1 and MaxY 4 give AheadX 8 and
                // AheadY 3. If CreateOrThrow rejects a computed extent, the whole call throws and
                // no IfcFamilyInfo is built.
                return CreateFromPropertyValues(ConstantDictionary.Create(
                    (_levelLabelId, (object)levelLabel),
                    (_levelNameId, (object)levelName),
                    (_backXId, (object)Length.Default),
                    (_aheadXId, (object)Length.CreateOrThrow(boundary.MaxX - boundary.MinX)),
                    (_backYId, (object)Length.Default),
                    (_aheadYId, (object)Length.CreateOrThrow(boundary.MaxY - boundary.MinY))));
            }

            private readonly DataValueFieldId _levelLabelId;
            private readonly DataValueFieldId _levelNameId;
            private readonly DataValueFieldId _backXId;
            private readonly DataValueFieldId _aheadXId;
            private readonly DataValueFieldId _backYId;
            private readonly DataValueFieldId _aheadYId;
        }

        /// <summary>
        /// Stores a TransformationMatrix under the Transformation field of the ISpaceGraphicModel
        /// facade. A null matrix is rejected both in the outer method and here.
        /// </summary>
        private sealed class PlacementFamilyCreator
            : PredefinedFamilyCreator
        {
            public PlacementFamilyCreator(
                IConcurrentFamilyFacadeSchema familyFacadeSchema,
                IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
                : base(familyFacadeSchema, typeof(ISpaceGraphicModel))
            {
                ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
                ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));

                _transformationId = fieldIdProvider.FromPredefinedFacade((ISpaceGraphicModel f) => f.Transformation);
            }

            public IfcFamilyInfo Create(TransformationMatrix transformation)
            {
                ThrowIf.Argument.IsNull(transformation, nameof(transformation));

                return CreateFromPropertyValue(_transformationId, transformation);
            }

            private readonly DataValueFieldId _transformationId;
        }

        private sealed class ProductNameFamilyCreator
            : PredefinedFamilyCreator
        {
            public ProductNameFamilyCreator(
                IConcurrentFamilyFacadeSchema familyFacadeSchema,
                IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
                : base(familyFacadeSchema, typeof(IProductName))
            {
                ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
                ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));

                // The name is written to the Name field of the IProductName facade. This is the
                // only field this creator fills.
                _nameId = fieldIdProvider.FromPredefinedFacade((IProductName f) => f.Name);
            }

            public IfcFamilyInfo Create(string name)
            {
                ThrowIf.Argument.IsNull(name, nameof(name));

                return CreateFromPropertyValue(_nameId, name);
            }

            private readonly DataValueFieldId _nameId;
        }

        /// <summary>
        /// Base for all the inner creators. It holds the family description for one facade type and
        /// offers two ways to turn property values into an IfcFamilyInfo.
        /// </summary>
        private abstract class PredefinedFamilyCreator
        {
            protected PredefinedFamilyCreator(IConcurrentFamilyFacadeSchema familyFacadeSchema, Type facadeType)
            {
                ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
                ThrowIf.Argument.IsNull(facadeType, nameof(facadeType));

                // The description is looked up once per creator. Every IfcFamilyInfo this creator
                // returns shares the same description instance.
                _familyDescription = familyFacadeSchema.GetPredefinedFamilyDescription(facadeType);
            }

            protected IfcFamilyInfo CreateFromPropertyValues(ConstantDictionary<DataValueFieldId, object> propertyValues)
            {
                // A dictionary whose IsValid flag is false is rejected before an IfcFamilyInfo is
                // built around it. This is the only check on multi-value input.
                ThrowIf.Argument.IsStructNotInitialized(propertyValues.IsValid, nameof(propertyValues));

                return new IfcFamilyInfo(_familyDescription, propertyValues);
            }

            protected IfcFamilyInfo CreateFromPropertyValue(DataValueFieldId propertyId, object value)
            {
                ThrowIf.Argument.IsNull(propertyId, nameof(propertyId));
                ThrowIf.Argument.IsNull(value, nameof(value));

                // Wraps a single id and value pair in a one-entry dictionary. This path goes
                // through the same validity check as the multi-value path.
                return CreateFromPropertyValues(ConstantDictionary.Create((propertyId, value)));
            }

            private readonly IFamilyDescription _familyDescription;
        }

        #endregion

        /// <summary>
        /// Each field below holds one inner creator. Every one is assigned once in the constructor
        /// and is used by exactly one public method.
        /// </summary>
        private readonly ProductNameFamilyCreator _productNameFamilyCreator;
        private readonly IfcGlobalIdFamilyCreator _ifcGlobalIdFamilyCreator;
        private readonly ImportedProductKindFamilyCreator _importedProductKindFamilyCreator;
        private readonly ClassificationFamilyCreator _classificationFamilyCreator;
        private readonly BuildingFamilyCreator _buildingFamilyCreator;
        private readonly LevelFamilyCreator _levelFamilyCreator;
        private readonly PlacementFamilyCreator _placementFamilyCreator;
    }
}
