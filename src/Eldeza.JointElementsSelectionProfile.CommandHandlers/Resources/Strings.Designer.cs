namespace Eldeza.JointElementsSelectionProfile.CommandHandlers.Resources {
    using System;
    using Prisarix.Common.Guard;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.JointElementsSelectionProfile.CommandHandlers.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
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
        ///   Ищет локализованную строку, похожую на "{typeName}, rule {ruleNumber}: conflicting size filters were reduced to the strictest one.".
        /// </summary>
        public static string ConflictingSizeFiltersWereReducedToStrictest(object typeName, object ruleNumber) {
            Guard.ThrowIf.Argument.IsNull(typeName, nameof(typeName));
            Guard.ThrowIf.Argument.IsNull(ruleNumber, nameof(ruleNumber));
            
            string resourceFormat = ResourceManager.GetString("ConflictingSizeFiltersWereReducedToStrictest", resourceCulture);
            if ((resourceFormat == null)) {
                throw new System.NullReferenceException("Resource string ConflictingSizeFiltersWereReducedToStrictest is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> ResourceKysFormatNameDict = new global::System.Collections.Generic.Dictionary<string, int>(){
                        {"typeName", 0},
                        {"ruleNumber", 1}
                    };
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, ResourceKysFormatNameDict), typeName, ruleNumber);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "The joint element types of the selection profile could not be determined.".
        /// </summary>
        public static string EquipmentTypesNotDetermined {
            get {
                string value = ResourceManager.GetString("EquipmentTypesNotDetermined", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string EquipmentTypesNotDetermined is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "Selection settings for an unknown joint element type were hidden.".
        /// </summary>
        public static string MatcherForUnknownElementTypeWasHidden {
            get {
                string value = ResourceManager.GetString("MatcherForUnknownElementTypeWasHidden", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string MatcherForUnknownElementTypeWasHidden is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "{typeName}: {matchersCount} sets of selection rules were merged into one.".
        /// </summary>
        public static string MultipleMatchersForSameTypeWereMerged(object typeName, object matchersCount) {
            Guard.ThrowIf.Argument.IsNull(typeName, nameof(typeName));
            Guard.ThrowIf.Argument.IsNull(matchersCount, nameof(matchersCount));
            
            string resourceFormat = ResourceManager.GetString("MultipleMatchersForSameTypeWereMerged", resourceCulture);
            if ((resourceFormat == null)) {
                throw new System.NullReferenceException("Resource string MultipleMatchersForSameTypeWereMerged is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> ResourceKysFormatNameDict = new global::System.Collections.Generic.Dictionary<string, int>(){
                        {"typeName", 0},
                        {"matchersCount", 1}
                    };
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, ResourceKysFormatNameDict), typeName, matchersCount);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "{typeName}, rule {ruleNumber}: {productFiltersCount} product filters were merged for display.".
        /// </summary>
        public static string MultipleProductFiltersWereMergedForDisplay(object typeName, object ruleNumber, object productFiltersCount) {
            Guard.ThrowIf.Argument.IsNull(typeName, nameof(typeName));
            Guard.ThrowIf.Argument.IsNull(ruleNumber, nameof(ruleNumber));
            Guard.ThrowIf.Argument.IsNull(productFiltersCount, nameof(productFiltersCount));
            
            string resourceFormat = ResourceManager.GetString("MultipleProductFiltersWereMergedForDisplay", resourceCulture);
            if ((resourceFormat == null)) {
                throw new System.NullReferenceException("Resource string MultipleProductFiltersWereMergedForDisplay is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> ResourceKysFormatNameDict = new global::System.Collections.Generic.Dictionary<string, int>(){
                        {"typeName", 0},
                        {"ruleNumber", 1},
                        {"productFiltersCount", 2}
                    };
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, ResourceKysFormatNameDict), typeName, ruleNumber, productFiltersCount);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "The product is not a joint elements selection profile.".
        /// </summary>
        public static string ProductIsNotSelectionProfile {
            get {
                string value = ResourceManager.GetString("ProductIsNotSelectionProfile", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ProductIsNotSelectionProfile is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "The type of the joint elements selection profile could not be determined.".
        /// </summary>
        public static string ProfileTypeNotDetermined {
            get {
                string value = ResourceManager.GetString("ProfileTypeNotDetermined", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ProfileTypeNotDetermined is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "{typeName}: the selection rules were not numbered in sequence.".
        /// </summary>
        public static string RuleNumbersWereNotSequential(object typeName) {
            Guard.ThrowIf.Argument.IsNull(typeName, nameof(typeName));
            
            string resourceFormat = ResourceManager.GetString("RuleNumbersWereNotSequential", resourceCulture);
            if ((resourceFormat == null)) {
                throw new System.NullReferenceException("Resource string RuleNumbersWereNotSequential is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> ResourceKysFormatNameDict = new global::System.Collections.Generic.Dictionary<string, int>(){
                        {"typeName", 0}
                    };
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, ResourceKysFormatNameDict), typeName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "{typeName}, rule {ruleNumber}: the condition on the joint element series was missing.".
        /// </summary>
        public static string SeriesMatchingConditionWasMissing(object typeName, object ruleNumber) {
            Guard.ThrowIf.Argument.IsNull(typeName, nameof(typeName));
            Guard.ThrowIf.Argument.IsNull(ruleNumber, nameof(ruleNumber));
            
            string resourceFormat = ResourceManager.GetString("SeriesMatchingConditionWasMissing", resourceCulture);
            if ((resourceFormat == null)) {
                throw new System.NullReferenceException("Resource string SeriesMatchingConditionWasMissing is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> ResourceKysFormatNameDict = new global::System.Collections.Generic.Dictionary<string, int>(){
                        {"typeName", 0},
                        {"ruleNumber", 1}
                    };
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, ResourceKysFormatNameDict), typeName, ruleNumber);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "Unknown joint element type".
        /// </summary>
        public static string UnknownJointElementType {
            get {
                string value = ResourceManager.GetString("UnknownJointElementType", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string UnknownJointElementType is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "{typeName}, rule {ruleNumber}: unsupported master product conditions were hidden.".
        /// </summary>
        public static string UnsupportedMasterProductMatchingConditionsWereHidden(object typeName, object ruleNumber) {
            Guard.ThrowIf.Argument.IsNull(typeName, nameof(typeName));
            Guard.ThrowIf.Argument.IsNull(ruleNumber, nameof(ruleNumber));
            
            string resourceFormat = ResourceManager.GetString("UnsupportedMasterProductMatchingConditionsWereHidden", resourceCulture);
            if ((resourceFormat == null)) {
                throw new System.NullReferenceException("Resource string UnsupportedMasterProductMatchingConditionsWereHidden is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> ResourceKysFormatNameDict = new global::System.Collections.Generic.Dictionary<string, int>(){
                        {"typeName", 0},
                        {"ruleNumber", 1}
                    };
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, ResourceKysFormatNameDict), typeName, ruleNumber);
        }
    }
}
