namespace Eldeza.Import.CommandHandlers.Resources {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.Import.CommandHandlers.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает текущее свойство CurrentUICulture для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную {{ productName }}: either several or no products with given name are found
        /// .
        /// </summary>
        public static string SeveralOrNoProductsWithSuchName(object productName) {
            Guard.ThrowIf.Argument.IsNull(productName, "productName");
            
            string text = ResourceManager.GetString("SeveralOrNoProductsWithSuchName", resourceCulture);
            
            if (text is null) {
                
                throw new global::System.NullReferenceException("Resource string SeveralOrNoProductsWithSuchName is null");
            }
            System.Collections.Generic.Dictionary<string, int> d = new System.Collections.Generic.Dictionary<string, int>();
            d.Add("productName", 0);
            return global::System.String.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(text, d), productName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную {{ productName }} should have either one graphic or one graphic of DynamicMeshGraphicTypeFamilyTypeId type
        /// .
        /// </summary>
        public static string SeveralOrNoGraphicsInProduct(object productName) {
            Guard.ThrowIf.Argument.IsNull(productName, "productName");
            
            string text = ResourceManager.GetString("SeveralOrNoGraphicsInProduct", resourceCulture);
            
            if (text is null) {
                
                throw new global::System.NullReferenceException("Resource string SeveralOrNoGraphicsInProduct is null");
            }
            System.Collections.Generic.Dictionary<string, int> d = new System.Collections.Generic.Dictionary<string, int>();
            d.Add("productName", 0);
            return global::System.String.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(text, d), productName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Mapping file {0} not found.
        /// </summary>
        public static string MappingFileNotFound {
            get {
                string text = ResourceManager.GetString("MappingFileNotFound", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string MappingFileNotFound is null");
                }
                return text;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Can't read mapping info file.
        /// </summary>
        public static string CantReadMappingInfoFile {
            get {
                string text = ResourceManager.GetString("CantReadMappingInfoFile", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string CantReadMappingInfoFile is null");
                }
                return text;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Not all properties or families will be imported..
        /// </summary>
        public static string PropertiesOrFamiliesNotImported {
            get {
                string text = ResourceManager.GetString("PropertiesOrFamiliesNotImported", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string PropertiesOrFamiliesNotImported is null");
                }
                return text;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Mapping family {0} does not exist.
        /// </summary>
        public static string MappingFamilyDoesNotExist(string familyName) {
            string text = ResourceManager.GetString("MappingFamilyDoesNotExist", resourceCulture);
            
            if (text is null) {
                
                throw new global::System.NullReferenceException("Resource string MappingFamilyDoesNotExist is null");
            }
            System.Collections.Generic.Dictionary<string, int> d = new System.Collections.Generic.Dictionary<string, int>();
            d.Add("familyName", 0);
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(text, d), familyName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Static graphic will not be imported..
        /// </summary>
        public static string StaticGraphic {
            get {
                string text = ResourceManager.GetString("StaticGraphic", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string StaticGraphic is null");
                }
                return text;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Product {0} does not support import from IFC.
        /// </summary>
        public static string NonModelProductDoesNotSupportImportFromIFC {
            get {
                string text = ResourceManager.GetString("NonModelProductDoesNotSupportImportFromIFC", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string NonModelProductDoesNotSupportImportFromIFC is null");
                }
                return text;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на There are no supported instances in the IFC model.
        /// </summary>
        public static string NoInstancesInIFCModel {
            get {
                string text = ResourceManager.GetString("NoInstancesInIFCModel", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string NoInstancesInIFCModel is null");
                }
                return text;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid IFC GUID of the project.
        /// </summary>
        public static string InvalidIfcProjectGuid {
            get {
                string text = ResourceManager.GetString("InvalidIfcProjectGuid", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string InvalidIfcProjectGuid is null");
                }
                return text;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Product {0} does not match IFC model.
        /// </summary>
        public static string ProductDoesNotMatchIfcModel {
            get {
                string text = ResourceManager.GetString("ProductDoesNotMatchIfcModel", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string ProductDoesNotMatchIfcModel is null");
                }
                return text;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid IFC GUID of the project. The model contains invalid identifiers, hence the product cannot be updated..
        /// </summary>
        public static string InvalidIfcProjectGuidFailsUpdate {
            get {
                string text = ResourceManager.GetString("InvalidIfcProjectGuidFailsUpdate", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string InvalidIfcProjectGuidFailsUpdate is null");
                }
                return text;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Evaluation of EldeZa mask related to IFC property {{ ifcPropertyName }}} failed for instance {{ express entity id }}. The default value of the property will be used..
        /// </summary>
        public static string IfcExportMaskEvaluationFailed(object ifcPropertyName) {
            Guard.ThrowIf.Argument.IsNull(ifcPropertyName, "ifcPropertyName");
            
            string text = ResourceManager.GetString("IfcExportMaskEvaluationFailed", resourceCulture);
            
            if (text is null) {
                
                throw new global::System.NullReferenceException("Resource string IfcExportMaskEvaluationFailed is null");
            }
            System.Collections.Generic.Dictionary<string, int> d = new System.Collections.Generic.Dictionary<string, int>();
            d.Add("ifcPropertyName", 0);
            return global::System.String.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(text, d), ifcPropertyName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Several imported instances which fall into the same translation group have different translation rules..
        /// </summary>
        public static string InstancesHaveDifferentClassTranslationRules {
            get {
                string text = ResourceManager.GetString("InstancesHaveDifferentClassTranslationRules", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string InstancesHaveDifferentClassTranslationRules is null");
                }
                return text;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Product {{ productName }}.
        /// </summary>
        public static string ProductBlockHeader(object productName) {
            Guard.ThrowIf.Argument.IsNull(productName, "productName");
            
            string text = ResourceManager.GetString("ProductBlockHeader", resourceCulture);
            
            if (text is null) {
                
                throw new global::System.NullReferenceException("Resource string ProductBlockHeader is null");
            }
            System.Collections.Generic.Dictionary<string, int> d = new System.Collections.Generic.Dictionary<string, int>();
            d.Add("productName", 0);
            return global::System.String.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(text, d), productName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Translation rule applied to {{ group }} instances:.
        /// </summary>
        public static string AppliedClassTranslationRuleBlockHeader(object group) {
            Guard.ThrowIf.Argument.IsNull(group, "group");
            
            string text = ResourceManager.GetString("AppliedClassTranslationRuleBlockHeader", resourceCulture);
            
            if (text is null) {
                
                throw new global::System.NullReferenceException("Resource string AppliedClassTranslationRuleBlockHeader is null");
            }
            System.Collections.Generic.Dictionary<string, int> d = new System.Collections.Generic.Dictionary<string, int>();
            d.Add("group", 0);
            return global::System.String.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(text, d), group);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на No translation rules were applied to some instances:.
        /// </summary>
        public static string NoAppliedClassTranslationRuleBlockHeader {
            get {
                string text = ResourceManager.GetString("NoAppliedClassTranslationRuleBlockHeader", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string NoAppliedClassTranslationRuleBlockHeader is null");
                }
                return text;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Several imported instances match one or more translation rules from different translation groups..
        /// </summary>
        public static string InstancesMatchMultipleClassTranslationRules {
            get {
                string text = ResourceManager.GetString("InstancesMatchMultipleClassTranslationRules", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string InstancesMatchMultipleClassTranslationRules is null");
                }
                return text;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Instances match the following translation rules: .
        /// </summary>
        public static string MatchingClassTranslationRulesBlockHeader {
            get {
                string text = ResourceManager.GetString("MatchingClassTranslationRulesBlockHeader", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string MatchingClassTranslationRulesBlockHeader is null");
                }
                return text;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Imported instances:.
        /// </summary>
        public static string InstancesBlockHeader {
            get {
                string text = ResourceManager.GetString("InstancesBlockHeader", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string InstancesBlockHeader is null");
                }
                return text;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Mapping profile does not contain suitable version for IFC standard `{{ ifcVersion }}`.
        /// </summary>
        public static string MappingProfileDoesNotContainSuitableVersion(object ifcVersion) {
            Guard.ThrowIf.Argument.IsNull(ifcVersion, "ifcVersion");
            
            string text = ResourceManager.GetString("MappingProfileDoesNotContainSuitableVersion", resourceCulture);
            
            if (text is null) {
                
                throw new global::System.NullReferenceException("Resource string MappingProfileDoesNotContainSuitableVersion is null");
            }
            System.Collections.Generic.Dictionary<string, int> d = new System.Collections.Generic.Dictionary<string, int>();
            d.Add("ifcVersion", 0);
            return global::System.String.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(text, d), ifcVersion);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Mapping family, corresponding to the IFC Property {{ ifcPropertyName }}} could not be found or no rules found, skipping ifc property evaluation..
        /// </summary>
        public static string IfcPropertyMappingFamilyNotFound(object ifcPropertyName) {
            Guard.ThrowIf.Argument.IsNull(ifcPropertyName, "ifcPropertyName");
            
            string text = ResourceManager.GetString("IfcPropertyMappingFamilyNotFound", resourceCulture);
            
            if (text is null) {
                
                throw new global::System.NullReferenceException("Resource string IfcPropertyMappingFamilyNotFound is null");
            }
            System.Collections.Generic.Dictionary<string, int> d = new System.Collections.Generic.Dictionary<string, int>();
            d.Add("ifcPropertyName", 0);
            return global::System.String.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(text, d), ifcPropertyName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Mapping property, corresponding to the IFC Property {{ ifcPropertyName }}} could not be found or no rules found in family {{ familyName }}, skipping.
        /// </summary>
        public static string IfcPropertyMappingPropertyNotFound(object ifcPropertyName, object familyName) {
            Guard.ThrowIf.Argument.IsNull(ifcPropertyName, "ifcPropertyName");
            Guard.ThrowIf.Argument.IsNull(familyName, "familyName");
            
            string text = ResourceManager.GetString("IfcPropertyMappingPropertyNotFound", resourceCulture);
            
            if (text is null) {
                
                throw new global::System.NullReferenceException("Resource string IfcPropertyMappingPropertyNotFound is null");
            }
            System.Collections.Generic.Dictionary<string, int> d = new System.Collections.Generic.Dictionary<string, int>();
            d.Add("ifcPropertyName", 0);
            d.Add("familyName", 1);
            return global::System.String.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(text, d), ifcPropertyName, familyName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Mapping profile not found..
        /// </summary>
        public static string MappingProfileNotFound {
            get {
                string text = ResourceManager.GetString("MappingProfileNotFound", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string MappingProfileNotFound is null");
                }
                return text;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Evaluation of EldeZa mask related to IFC property {{ ifcPropertyName }}} for property {{ propertyName }} in family {{ familyName }} failed:
        ///{{ mask }}
        ///The default value of the property will be used..
        /// </summary>
        public static string IfcPropertyMappingMaskEvaluationFailed(object ifcPropertyName, object propertyName, object familyName, object mask) {
            Guard.ThrowIf.Argument.IsNull(ifcPropertyName, "ifcPropertyName");
            Guard.ThrowIf.Argument.IsNull(propertyName, "propertyName");
            Guard.ThrowIf.Argument.IsNull(familyName, "familyName");
            Guard.ThrowIf.Argument.IsNull(mask, "mask");
            
            string text = ResourceManager.GetString("IfcPropertyMappingMaskEvaluationFailed", resourceCulture);
            
            if (text is null) {
                
                throw new global::System.NullReferenceException("Resource string IfcPropertyMappingMaskEvaluationFailed is null");
            }
            System.Collections.Generic.Dictionary<string, int> d = new System.Collections.Generic.Dictionary<string, int>();
            d.Add("ifcPropertyName", 0);
            d.Add("propertyName", 1);
            d.Add("familyName", 2);
            d.Add("mask", 3);
            return global::System.String.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(text, d), ifcPropertyName, propertyName, familyName, mask);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Type of value of the ifc property {{ ifcPropertyName }} does not correspond to the type of the property {{ propertyName }} in family {{ familyName }}..
        /// </summary>
        public static string IfcPropertyMappingTypeMismatch(object ifcPropertyName, object propertyName, object familyName) {
            Guard.ThrowIf.Argument.IsNull(ifcPropertyName, "ifcPropertyName");
            Guard.ThrowIf.Argument.IsNull(propertyName, "propertyName");
            Guard.ThrowIf.Argument.IsNull(familyName, "familyName");
            
            string text = ResourceManager.GetString("IfcPropertyMappingTypeMismatch", resourceCulture);
            
            if (text is null) {
                
                throw new global::System.NullReferenceException("Resource string IfcPropertyMappingTypeMismatch is null");
            }
            System.Collections.Generic.Dictionary<string, int> d = new System.Collections.Generic.Dictionary<string, int>();
            d.Add("ifcPropertyName", 0);
            d.Add("propertyName", 1);
            d.Add("familyName", 2);
            return global::System.String.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(text, d), ifcPropertyName, propertyName, familyName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Cannot insert building into construction `{{ construction }}` because {{ reason }}..
        /// </summary>
        public static string RootNotInserted(object construction, object reason) {
            Guard.ThrowIf.Argument.IsNull(construction, "construction");
            Guard.ThrowIf.Argument.IsNull(reason, "reason");
            
            string text = ResourceManager.GetString("RootNotInserted", resourceCulture);
            
            if (text is null) {
                
                throw new global::System.NullReferenceException("Resource string RootNotInserted is null");
            }
            System.Collections.Generic.Dictionary<string, int> d = new System.Collections.Generic.Dictionary<string, int>();
            d.Add("construction", 0);
            d.Add("reason", 1);
            return global::System.String.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(text, d), construction, reason);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Cannot move construction because {{ reason }}..
        /// </summary>
        public static string RootNotMoved(object reason) {
            Guard.ThrowIf.Argument.IsNull(reason, "reason");
            
            string text = ResourceManager.GetString("RootNotMoved", resourceCulture);
            
            if (text is null) {
                
                throw new global::System.NullReferenceException("Resource string RootNotMoved is null");
            }
            System.Collections.Generic.Dictionary<string, int> d = new System.Collections.Generic.Dictionary<string, int>();
            d.Add("reason", 0);
            return global::System.String.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(text, d), reason);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Cannot remove construction because {{ reason }}..
        /// </summary>
        public static string RootNotRemoved(object reason) {
            Guard.ThrowIf.Argument.IsNull(reason, "reason");
            
            string text = ResourceManager.GetString("RootNotRemoved", resourceCulture);
            
            if (text is null) {
                
                throw new global::System.NullReferenceException("Resource string RootNotRemoved is null");
            }
            System.Collections.Generic.Dictionary<string, int> d = new System.Collections.Generic.Dictionary<string, int>();
            d.Add("reason", 0);
            return global::System.String.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(text, d), reason);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Building can't be automatically inserted into any of the imported constructions because {{ reason }}..
        /// </summary>
        public static string ModelNotInserted(object reason) {
            Guard.ThrowIf.Argument.IsNull(reason, "reason");
            
            string text = ResourceManager.GetString("ModelNotInserted", resourceCulture);
            
            if (text is null) {
                
                throw new global::System.NullReferenceException("Resource string ModelNotInserted is null");
            }
            System.Collections.Generic.Dictionary<string, int> d = new System.Collections.Generic.Dictionary<string, int>();
            d.Add("reason", 0);
            return global::System.String.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(text, d), reason);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Imported constructions were changed during chosing constructions to insert building into..
        /// </summary>
        public static string ConstructionsChangedAfterChoice {
            get {
                string text = ResourceManager.GetString("ConstructionsChangedAfterChoice", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string ConstructionsChangedAfterChoice is null");
                }
                return text;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на construction tree does not exist.
        /// </summary>
        public static string ModelNotInsertedReasonNoConstructionTree {
            get {
                string text = ResourceManager.GetString("ModelNotInsertedReasonNoConstructionTree", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string ModelNotInsertedReasonNoConstructionTree is null");
                }
                return text;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на several constructions contain the building.
        /// </summary>
        public static string ModelNotInsertedReasonNoHostConstruction {
            get {
                string text = ResourceManager.GetString("ModelNotInsertedReasonNoHostConstruction", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string ModelNotInsertedReasonNoHostConstruction is null");
                }
                return text;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на imported constructions are at several different places.
        /// </summary>
        public static string ModelNotInsertedReasonSeveralRootConstructions {
            get {
                string text = ResourceManager.GetString("ModelNotInsertedReasonSeveralRootConstructions", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string ModelNotInsertedReasonSeveralRootConstructions is null");
                }
                return text;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IFC-model probably does not contain information about constructions. IFC-model{0} does not contain IfcFacility or IfcBuilding elements..
        /// </summary>
        public static string ConstructionsNotCreated {
            get {
                string text = ResourceManager.GetString("ConstructionsNotCreated", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string ConstructionsNotCreated is null");
                }
                return text;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Construction {{ construction }} could not be created since transformation from {{ construction }} coordinate system to building coordinate system is degenerate..
        /// </summary>
        public static string ConstructionsNotCreatedDegeneratePlacement(object construction) {
            Guard.ThrowIf.Argument.IsNull(construction, "construction");
            
            string text = ResourceManager.GetString("ConstructionsNotCreatedDegeneratePlacement", resourceCulture);
            
            if (text is null) {
                
                throw new global::System.NullReferenceException("Resource string ConstructionsNotCreatedDegeneratePlacement is null");
            }
            System.Collections.Generic.Dictionary<string, int> d = new System.Collections.Generic.Dictionary<string, int>();
            d.Add("construction", 0);
            return global::System.String.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(text, d), construction);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Subconstructions of construction {{ construction }} with marks different from the marks of outer constructions were merged into {{ construction }}..
        /// </summary>
        public static string ConstructionsMergedIntoOuterOnExport {
            get {
                string text = ResourceManager.GetString("ConstructionsMergedIntoOuterOnExport", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string ConstructionsMergedIntoOuterOnExport is null");
                }
                return text;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Several constructions are located at one point: {{ importedConstructions }}. As a result constructions tree could contain constructions {{ importedConstructions }} which were not imported and may not be relevant. Constructions are at the same place with `{{ construction }}`..
        /// </summary>
        public static string FileConstructionsAtOnePoint(object importedConstructions, object construction) {
            Guard.ThrowIf.Argument.IsNull(importedConstructions, "importedConstructions");
            Guard.ThrowIf.Argument.IsNull(construction, "construction");
            
            string text = ResourceManager.GetString("FileConstructionsAtOnePoint", resourceCulture);
            
            if (text is null) {
                
                throw new global::System.NullReferenceException("Resource string FileConstructionsAtOnePoint is null");
            }
            System.Collections.Generic.Dictionary<string, int> d = new System.Collections.Generic.Dictionary<string, int>();
            d.Add("importedConstructions", 0);
            d.Add("construction", 1);
            return global::System.String.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(text, d), importedConstructions, construction);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Floor.
        /// </summary>
        public static string StoreyProductName {
            get {
                string text = ResourceManager.GetString("StoreyProductName", resourceCulture);
                
                if (text is null) {
                    
                    throw new global::System.NullReferenceException("Resource string StoreyProductName is null");
                }
                return text;
            }
        }
    }
}
