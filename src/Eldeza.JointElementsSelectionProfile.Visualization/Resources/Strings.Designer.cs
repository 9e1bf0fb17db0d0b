namespace Eldeza.JointElementsSelectionProfile.Visualization.Resources {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.JointElementsSelectionProfile.Visualization.Resources.Strings", typeof(Strings).Assembly);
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
        ///   Ищет локализованную строку, похожую на "The selected component has no series.".
        /// </summary>
        public static string ComponentHasNoSeriesError {
            get {
                string value = ResourceManager.GetString("ComponentHasNoSeriesError", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ComponentHasNoSeriesError is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "Component "{productName}" belongs to several joint element types.".
        /// </summary>
        public static string ComponentHasSeveralEquipmentTypesError(object productName) {
            Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));
            
            string resourceFormat = ResourceManager.GetString("ComponentHasSeveralEquipmentTypesError", resourceCulture);
            if ((resourceFormat == null)) {
                throw new System.NullReferenceException("Resource string ComponentHasSeveralEquipmentTypesError is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> ResourceKysFormatNameDict = new global::System.Collections.Generic.Dictionary<string, int>(){
                        {"productName", 0}
                    };
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, ResourceKysFormatNameDict), productName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "Component "{productName}" has been deleted.".
        /// </summary>
        public static string ComponentIsDeletedError(object productName) {
            Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));
            
            string resourceFormat = ResourceManager.GetString("ComponentIsDeletedError", resourceCulture);
            if ((resourceFormat == null)) {
                throw new System.NullReferenceException("Resource string ComponentIsDeletedError is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> ResourceKysFormatNameDict = new global::System.Collections.Generic.Dictionary<string, int>(){
                        {"productName", 0}
                    };
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, ResourceKysFormatNameDict), productName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "Component "{productName}" cannot be used as {elementTypeName}: it is meant for {componentTypeName}.".
        /// </summary>
        public static string ComponentIsNotAvailableForElementTypeError(object productName, object elementTypeName, object componentTypeName) {
            Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));
            Guard.ThrowIf.Argument.IsNull(elementTypeName, nameof(elementTypeName));
            Guard.ThrowIf.Argument.IsNull(componentTypeName, nameof(componentTypeName));
            
            string resourceFormat = ResourceManager.GetString("ComponentIsNotAvailableForElementTypeError", resourceCulture);
            if ((resourceFormat == null)) {
                throw new System.NullReferenceException("Resource string ComponentIsNotAvailableForElementTypeError is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> ResourceKysFormatNameDict = new global::System.Collections.Generic.Dictionary<string, int>(){
                        {"productName", 0},
                        {"elementTypeName", 1},
                        {"componentTypeName", 2}
                    };
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, ResourceKysFormatNameDict), productName, elementTypeName, componentTypeName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "The selected component was not found.".
        /// </summary>
        public static string ComponentIsNotFoundError {
            get {
                string value = ResourceManager.GetString("ComponentIsNotFoundError", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ComponentIsNotFoundError is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "Component "{productName}" is not a joint element.".
        /// </summary>
        public static string ComponentIsNotJointElementError(object productName) {
            Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));
            
            string resourceFormat = ResourceManager.GetString("ComponentIsNotJointElementError", resourceCulture);
            if ((resourceFormat == null)) {
                throw new System.NullReferenceException("Resource string ComponentIsNotJointElementError is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> ResourceKysFormatNameDict = new global::System.Collections.Generic.Dictionary<string, int>(){
                        {"productName", 0}
                    };
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, ResourceKysFormatNameDict), productName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "No component is selected.".
        /// </summary>
        public static string ComponentIsNotSelectedError {
            get {
                string value = ResourceManager.GetString("ComponentIsNotSelectedError", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ComponentIsNotSelectedError is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "Joint elements selection profile".
        /// </summary>
        public static string EditJointElementsSelectionProfileTitle {
            get {
                string value = ResourceManager.GetString("EditJointElementsSelectionProfileTitle", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string EditJointElementsSelectionProfileTitle is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "Failed to load the joint elements selection profile editor: {errors}".
        /// </summary>
        public static string FailedToLoadJointElementsSelectionProfileEditor(object errors) {
            Guard.ThrowIf.Argument.IsNull(errors, nameof(errors));
            
            string resourceFormat = ResourceManager.GetString("FailedToLoadJointElementsSelectionProfileEditor", resourceCulture);
            if ((resourceFormat == null)) {
                throw new System.NullReferenceException("Resource string FailedToLoadJointElementsSelectionProfileEditor is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> ResourceKysFormatNameDict = new global::System.Collections.Generic.Dictionary<string, int>(){
                        {"errors", 0}
                    };
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, ResourceKysFormatNameDict), errors);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "Height".
        /// </summary>
        public static string Height {
            get {
                string value = ResourceManager.GetString("Height", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string Height is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "The lower height limit is greater than the upper one.".
        /// </summary>
        public static string HeightRangeIsInvertedError {
            get {
                string value = ResourceManager.GetString("HeightRangeIsInvertedError", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string HeightRangeIsInvertedError is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "height {range}".
        /// </summary>
        public static string HeightRestrictionInRuleCaption(object range) {
            Guard.ThrowIf.Argument.IsNull(range, nameof(range));
            
            string resourceFormat = ResourceManager.GetString("HeightRestrictionInRuleCaption", resourceCulture);
            if ((resourceFormat == null)) {
                throw new System.NullReferenceException("Resource string HeightRestrictionInRuleCaption is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> ResourceKysFormatNameDict = new global::System.Collections.Generic.Dictionary<string, int>(){
                        {"range", 0}
                    };
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, ResourceKysFormatNameDict), range);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "Joint element".
        /// </summary>
        public static string JointElement {
            get {
                string value = ResourceManager.GetString("JointElement", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string JointElement is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "Joint element usage restrictions".
        /// </summary>
        public static string JointElementUsageRestrictions {
            get {
                string value = ResourceManager.GetString("JointElementUsageRestrictions", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string JointElementUsageRestrictions is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "The name of the joint elements selection profile.".
        /// </summary>
        public static string JointElementsProfileNameDescription {
            get {
                string value = ResourceManager.GetString("JointElementsProfileNameDescription", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string JointElementsProfileNameDescription is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "The joint elements selection profile has errors.".
        /// </summary>
        public static string JointElementsSelectionProfileHasErrors {
            get {
                string value = ResourceManager.GetString("JointElementsSelectionProfileHasErrors", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string JointElementsSelectionProfileHasErrors is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "Series".
        /// </summary>
        public static string JointElementsSeries {
            get {
                string value = ResourceManager.GetString("JointElementsSeries", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string JointElementsSeries is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "from {from} mm".
        /// </summary>
        public static string LengthRangeFrom(object from) {
            Guard.ThrowIf.Argument.IsNull(from, nameof(from));
            
            string resourceFormat = ResourceManager.GetString("LengthRangeFrom", resourceCulture);
            if ((resourceFormat == null)) {
                throw new System.NullReferenceException("Resource string LengthRangeFrom is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> ResourceKysFormatNameDict = new global::System.Collections.Generic.Dictionary<string, int>(){
                        {"from", 0}
                    };
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, ResourceKysFormatNameDict), from);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "from {from} to {to} mm".
        /// </summary>
        public static string LengthRangeFromTo(object from, object to) {
            Guard.ThrowIf.Argument.IsNull(from, nameof(from));
            Guard.ThrowIf.Argument.IsNull(to, nameof(to));
            
            string resourceFormat = ResourceManager.GetString("LengthRangeFromTo", resourceCulture);
            if ((resourceFormat == null)) {
                throw new System.NullReferenceException("Resource string LengthRangeFromTo is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> ResourceKysFormatNameDict = new global::System.Collections.Generic.Dictionary<string, int>(){
                        {"from", 0},
                        {"to", 1}
                    };
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, ResourceKysFormatNameDict), from, to);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "up to {to} mm".
        /// </summary>
        public static string LengthRangeTo(object to) {
            Guard.ThrowIf.Argument.IsNull(to, nameof(to));
            
            string resourceFormat = ResourceManager.GetString("LengthRangeTo", resourceCulture);
            if ((resourceFormat == null)) {
                throw new System.NullReferenceException("Resource string LengthRangeTo is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> ResourceKysFormatNameDict = new global::System.Collections.Generic.Dictionary<string, int>(){
                        {"to", 0}
                    };
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, ResourceKysFormatNameDict), to);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "&lt;outdated value&gt;".
        /// </summary>
        public static string OutdatedValue {
            get {
                string value = ResourceManager.GetString("OutdatedValue", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string OutdatedValue is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "Profile name".
        /// </summary>
        public static string ProfileName {
            get {
                string value = ResourceManager.GetString("ProfileName", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ProfileName is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "The same rule is already defined for this joint element type.".
        /// </summary>
        public static string RuleIsNotUniqueError {
            get {
                string value = ResourceManager.GetString("RuleIsNotUniqueError", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string RuleIsNotUniqueError is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "Save the changes to the joint elements selection profile?".
        /// </summary>
        public static string SaveJointElementsSelectionProfileChangesQuestion {
            get {
                string value = ResourceManager.GetString("SaveJointElementsSelectionProfileChangesQuestion", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string SaveJointElementsSelectionProfileChangesQuestion is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "&lt;no series&gt;".
        /// </summary>
        public static string SeriesIsMissing {
            get {
                string value = ResourceManager.GetString("SeriesIsMissing", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string SeriesIsMissing is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "Undefined".
        /// </summary>
        public static string Undefined {
            get {
                string value = ResourceManager.GetString("Undefined", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string Undefined is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "Width".
        /// </summary>
        public static string Width {
            get {
                string value = ResourceManager.GetString("Width", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string Width is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "The lower width limit is greater than the upper one.".
        /// </summary>
        public static string WidthRangeIsInvertedError {
            get {
                string value = ResourceManager.GetString("WidthRangeIsInvertedError", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string WidthRangeIsInvertedError is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "width {range}".
        /// </summary>
        public static string WidthRestrictionInRuleCaption(object range) {
            Guard.ThrowIf.Argument.IsNull(range, nameof(range));
            
            string resourceFormat = ResourceManager.GetString("WidthRestrictionInRuleCaption", resourceCulture);
            if ((resourceFormat == null)) {
                throw new System.NullReferenceException("Resource string WidthRestrictionInRuleCaption is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> ResourceKysFormatNameDict = new global::System.Collections.Generic.Dictionary<string, int>(){
                        {"range", 0}
                    };
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, ResourceKysFormatNameDict), range);
        }
    }
}
