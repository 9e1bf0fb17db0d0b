/*
 * Describes one property as a repository object whose data holds its property id, value type
 * definition id, name, category, clarification and allowed enum values. Init writes the
 * identifying fields and fills the in-memory caches for the two ids. Otherwise each id is read
 * from data on first use and then reused. The CLR value type is resolved once through the type
 * definition schema from the cached type definition id. Edit mode and lock state are fixed
 * constants, and watermark and referenced object type are always null. The owning family
 * description is found by following backward references from the custom properties field of custom
 * family descriptions.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using IREPO_PD = Eldeza.ModelsRepository.Families.IRepositoryPropertyDescription;
using I_REPO_PD_INIT = Eldeza.ModelsRepository.Objects.Implementation.Families.IRepositoryPropertyDescriptionInit;
using R_REPO_PD = Eldeza.ModelsRepository.Objects.Implementation.Families.RepositoryPropertyDescription;
using RO_REPO_PD = Eldeza.ModelsRepository.Families.IReadOnlyRepositoryPropertyDescription;

namespace Eldeza.ModelsRepository.Objects.Implementation.Families
{
    [DataType("PropertyDescription")]
    internal sealed partial class RepositoryPropertyDescription
        :
            RepositoryObject<RepositoryPropertyDescriptionData>,
            I_REPO_PD_INIT,
            IREPO_PD,
            RO_REPO_PD
    {
        /// <summary>
        /// In-memory caches: null means not yet loaded, and nothing in this class clears them once
        /// they are filled.
        /// </summary>
        private DataValueFieldId? _propertyId;
        private TypeDefinitionId? _valueTypeDefinitionId;
        /// <summary>
        /// Holds the CLR type resolved by ValueType from the type definition schema, so the schema
        /// is queried only while this is null.
        /// </summary>
        private Type? _valueType;

        public RepositoryPropertyDescription(
            InstanceId id,
            IRepositoryConnectionDataAccess connectionDataAccess,
            IDataDescriptor<R_REPO_PD, RepositoryPropertyDescriptionData, IREPO_PD, RO_REPO_PD> dataDescriptor)
            : base(id, connectionDataAccess, dataDescriptor)
        {
            Guard.ThrowIf.Argument.IsNull(connectionDataAccess);
            Guard.ThrowIf.Argument.IsNull(dataDescriptor);
        }

        public bool TryGetFamilyDescription(
            [MaybeNullWhen(false)] out IFamilyDescription familyDescription)
        {
            // Takes the first custom family description whose custom properties field references
            // this object; when none does, the result is null and the method returns false.
            familyDescription = GetFirstOrDefaultBackwardReferences<IReadOnlyCustomFamilyDescription>(
                CustomFamilyDescriptionDataFieldIds.CustomProperties);

            return familyDescription != null;
        }

        public void Init(DataValueFieldId propertyId, TypeDefinitionId propertyType, string name, string? categoryName = null)
        {
            Guard.ThrowIf.Argument.IsNull(propertyId);
            Guard.ThrowIf.Argument.IsNull(propertyType);
            Guard.ThrowIf.Argument.IsNull(name);
            
            SetValue(Data.PropertyId, propertyId);
            SetValue(Data.ValueTypeDefinitionId, propertyType);
            SetValue(Data.Name, name);
            // A null category is stored as an empty string, so the stored category is never null.
            SetValue(Data.CategoryName, categoryName ?? string.Empty);
            
            // The caches are filled after the writes, so PropertyId and ValueTypeDefinitionId
            // return the new values without reading the data again.
            _propertyId = propertyId;
            _valueTypeDefinitionId = propertyType;
        }

        public string? Watermark => null;
        /// <summary>
        /// Through ??= the data field is read only while the cache is null; after Init or a first
        /// read the cached value is returned.
        /// </summary>
        public DataValueFieldId PropertyId => _propertyId ??= GetValue(Data.PropertyId);
        public TypeDefinitionId ValueTypeDefinitionId => _valueTypeDefinitionId ??= GetValue(Data.ValueTypeDefinitionId);
        
        public string Name
        {
            get => GetValue(Data.Name);
            set
            {
                // Null is rejected before the write; the same rule holds for the other setters
                // below.
                Guard.ThrowIf.Argument.IsNull(value);
                
                SetValue(Data.Name, value);
            }
        }

        public string CategoryName 
        { 
            get => GetValue(Data.CategoryName);
            set
            {
                Guard.ThrowIf.Argument.IsNull(value);
                
                SetValue(Data.CategoryName, value);
            }
        }

        public string Clarification 
        { 
            get => GetValue(Data.Clarification);
            set
            {
                Guard.ThrowIf.Argument.IsNull(value);
                
                SetValue(Data.Clarification, value);
            }    
        }

        /// <summary>
        /// Fixed to ReadOnly whatever the stored data holds.
        /// </summary>
        public PropertyEditMode EditMode => PropertyEditMode.ReadOnly;

        public IReadOnlyList<CustomEnumValue> RangeValidValues 
        { 
            get => GetValue(Data.RangeValidValues); 
            set
            {
                Guard.ThrowIf.Argument.IsNull(value);
                
                SetValue(Data.RangeValidValues, value);
            }
        }

        public ReferencedObjectType? ReferencedObjectType => null;

        public IReadOnlyRepositoryPropertyDescription AsReadOnly() => this;
        
        // Это вычисляемое свойство
        public Type ValueType => _valueType ??= ConnectionDataAccess.TypeDefinitionSchema.GetTypeDefinition(ValueTypeDefinitionId).ValueType;
        
        /// <summary>
        /// Fixed value; no stored field is consulted.
        /// </summary>
        public LockState LockState => LockState.AlwaysLock;
    }
}
