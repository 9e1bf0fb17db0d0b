namespace Eldeza.ExpressionEditor.Visualization.Resources {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.ExpressionEditor.Visualization.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture) ?? throw new NullReferenceException("Resource string Save is null");
            }
        }
        
        public static string Check {
            get {
                return ResourceManager.GetString("Check", resourceCulture) ?? throw new NullReferenceException("Resource string Check is null");
            }
        }
        
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture) ?? throw new NullReferenceException("Resource string Ok is null");
            }
        }
        
        public static string ConditionNotFound {
            get {
                return ResourceManager.GetString("ConditionNotFound", resourceCulture) ?? throw new NullReferenceException("Resource string ConditionNotFound is null");
            }
        }
        
        public static string Conditions {
            get {
                return ResourceManager.GetString("Conditions", resourceCulture) ?? throw new NullReferenceException("Resource string Conditions is null");
            }
        }
        
        public static string Guide {
            get {
                return ResourceManager.GetString("Guide", resourceCulture) ?? throw new NullReferenceException("Resource string Guide is null");
            }
        }
        
        public static string ExpressionIsInvalid {
            get {
                return ResourceManager.GetString("ExpressionIsInvalid", resourceCulture) ?? throw new NullReferenceException("Resource string ExpressionIsInvalid is null");
            }
        }
        
        public static string FilterByPropertyEdit {
            get {
                return ResourceManager.GetString("FilterByPropertyEdit", resourceCulture) ?? throw new NullReferenceException("Resource string FilterByPropertyEdit is null");
            }
        }
        
        public static string LogicalExpressionEditingDescription {
            get {
                return ResourceManager.GetString("LogicalExpressionEditingDescription", resourceCulture) ?? throw new NullReferenceException("Resource string LogicalExpressionEditingDescription is null");
            }
        }
        
        public static string ExpressionContainsUnavailableElements {
            get {
                return ResourceManager.GetString("ExpressionContainsUnavailableElements", resourceCulture) ?? throw new NullReferenceException("Resource string ExpressionContainsUnavailableElements is null");
            }
        }
        
        public static string Condition {
            get {
                return ResourceManager.GetString("Condition", resourceCulture) ?? throw new NullReferenceException("Resource string Condition is null");
            }
        }
        
        public static string AddCondition {
            get {
                return ResourceManager.GetString("AddCondition", resourceCulture) ?? throw new NullReferenceException("Resource string AddCondition is null");
            }
        }
        
        public static string RemoveCondition {
            get {
                return ResourceManager.GetString("RemoveCondition", resourceCulture) ?? throw new NullReferenceException("Resource string RemoveCondition is null");
            }
        }
        
        public static string ParameterNotFound {
            get {
                return ResourceManager.GetString("ParameterNotFound", resourceCulture) ?? throw new NullReferenceException("Resource string ParameterNotFound is null");
            }
        }
        
        public static string CheckFormula {
            get {
                return ResourceManager.GetString("CheckFormula", resourceCulture) ?? throw new NullReferenceException("Resource string CheckFormula is null");
            }
        }
        
        public static string ComputationFormula {
            get {
                return ResourceManager.GetString("ComputationFormula", resourceCulture) ?? throw new NullReferenceException("Resource string ComputationFormula is null");
            }
        }
        
        public static string FormulaContainsUnavailableElements {
            get {
                return ResourceManager.GetString("FormulaContainsUnavailableElements", resourceCulture) ?? throw new NullReferenceException("Resource string FormulaContainsUnavailableElements is null");
            }
        }
        
        public static string FormulaIsEmpty {
            get {
                return ResourceManager.GetString("FormulaIsEmpty", resourceCulture) ?? throw new NullReferenceException("Resource string FormulaIsEmpty is null");
            }
        }
        
        public static string FormulaIsNotCompiled(object type) {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(ResourceManager.GetString("FormulaIsNotCompiled", resourceCulture) ?? throw new NullReferenceException("Resource string FormulaIsNotCompiled is null"), new System.Collections.Generic.Dictionary<string, int> { { "type", 0 } }), type);
        }
        
        public static string OptionsAndProperties {
            get {
                return ResourceManager.GetString("OptionsAndProperties", resourceCulture) ?? throw new NullReferenceException("Resource string OptionsAndProperties is null");
            }
        }
        
        public static string ReferenceValueEditing {
            get {
                return ResourceManager.GetString("ReferenceValueEditing", resourceCulture) ?? throw new NullReferenceException("Resource string ReferenceValueEditing is null");
            }
        }
        
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture) ?? throw new NullReferenceException("Resource string Add is null");
            }
        }
        
        public static string DiscardValue {
            get {
                return ResourceManager.GetString("DiscardValue", resourceCulture) ?? throw new NullReferenceException("Resource string DiscardValue is null");
            }
        }
        
        public static string ExportSign {
            get {
                return ResourceManager.GetString("ExportSign", resourceCulture) ?? throw new NullReferenceException("Resource string ExportSign is null");
            }
        }
        
        public static string ImportSign {
            get {
                return ResourceManager.GetString("ImportSign", resourceCulture) ?? throw new NullReferenceException("Resource string ImportSign is null");
            }
        }
    }
}
