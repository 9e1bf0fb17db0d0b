using System.Collections.Generic;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;
using IfcImportStringIfcGuid = Eldeza.IfcImport.Primitives.StringIfcGuid;


namespace Eldeza.IfcStructureBuilding.IfcObjectInfo
{
    /// <summary>
    /// Keeps each GUID unique per set for one import; never shared across imports.
    /// </summary>
    internal sealed class IfcObjectsGuidRegistry
    {
        private readonly IErrorsCollector _errorsCollector;
        /// <summary>
        /// Instances and components are tracked in separate sets, so the same GUID may appear once
        /// in each without error.
        /// </summary>
        private readonly HashSet<IfcGuid> _instanceGuids = new();
        private readonly HashSet<IfcGuid> _componentGuids = new();


        public IfcObjectsGuidRegistry(IErrorsCollector errorsCollector)
        {
            Guard.ThrowIf.Argument.IsNull(errorsCollector);
            _errorsCollector = errorsCollector;
        }

        #region Регистрация и создание IFC-идентификаторов.

        /// <summary>
        /// Регистрирует IFC GUID экземпляра.
        /// <para/>Если GUID-а не удалось создать, или создаваемый GUID дублируется, 
        /// в <see cref="IErrorsCollector"/> добавляется сообщение и генерируется уникальный GUID экземпляра.
        /// </summary>
        public IfcGuid RegisterOrCreateForInstance(IfcImportStringIfcGuid importedIfcGlobalId)
        {
            return RegisterOrCreateNew(_instanceGuids, importedIfcGlobalId);
        }


        /// <summary>
        /// Регистрирует IFC GUID подбора.
        /// <para/>Если GUID-а не удалось создать, или создаваемый GUID дублируется, 
        /// в <see cref="IErrorsCollector"/> добавляется сообщение и генерируется уникальный GUID подбора.
        /// </summary>
        public IfcGuid RegisterOrCreateForComponent(IfcImportStringIfcGuid importedIfcGlobalId)
        {
            return RegisterOrCreateNew(_componentGuids, importedIfcGlobalId);
        }


        /// <summary>
        /// Регистрирует IFC GUID подбора для подбора без подбора, вытекающий из GUID-а экземпляра.
        /// <para/>Если GUID дублируется, в <see cref="IErrorsCollector"/> добавляется сообщение и генерируется уникальный GUID подбора.
        /// </summary>
        public IfcGuid RegisterOrCreateForTypelessComponent(IfcGuid firstInstanceIfcGlobalId)
        {
            // Shares the component set with imported type GUIDs, so a derived GUID that matches an
            // existing type GUID is reported as duplicated.
            return RegisterOrCreateNew(_componentGuids, firstInstanceIfcGlobalId);
        }

        private IfcGuid RegisterOrCreateNew(HashSet<IfcGuid> registeredGuids, IfcImportStringIfcGuid importedIfcGlobalId)
        {
            // An identifier that is not a valid base64 IFC GUID is reported once and replaced; it
            // never reaches the duplicate check.
            if (!IfcGuid.TryCreateFromBase64String(importedIfcGlobalId.Value, out var result))
            {
                _errorsCollector.Add(Resources.Strings.IfcModelHasInvalidGuids);
                return RegisterNewGuid(registeredGuids);
            }
            return RegisterOrCreateNew(registeredGuids, result);
        }

        private IfcGuid RegisterOrCreateNew(HashSet<IfcGuid> registeredGuids, IfcGuid ifcGuid)
        {
            // HashSet.Add returns false for a GUID seen before in this set, so the first owner
            // keeps it and each later duplicate gets a new GUID.
            if (!registeredGuids.Add(ifcGuid))
            {
                _errorsCollector.Add(Resources.Strings.IfcModelHasDuplicatedGuids);
                return RegisterNewGuid(registeredGuids);
            }

            return ifcGuid;
        }

        /// <summary>
        /// Регистрирует в <paramref name="registeredGuids"/> новый созданный IFC GUID, возвращает его.
        /// </summary>
        private static IfcGuid RegisterNewGuid(HashSet<IfcGuid> registeredGuids)
        {
            var result = IfcGuid.NewIfcGuid();
            // A fresh GUID that is already in the set breaks uniqueness, so this is treated as an
            // invariant failure rather than a model error.
            Guard.ThrowIf.Invariant.Failed(registeredGuids.Add(result), "New IFC GUID is already registered");
            return result;
        }

        #endregion
    }
}
