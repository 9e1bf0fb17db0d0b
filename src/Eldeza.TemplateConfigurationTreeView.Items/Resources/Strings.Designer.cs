namespace Eldeza.TemplateConfigurationTreeView.Items.Resources {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Prisarix.Common.StringFormatUtils;
    
    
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.TemplateConfigurationTreeView.Items.Resources.Strings", typeof(Strings).Assembly);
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
        
        public static string FamilyFilterLocationIsNotUniqueError {
            get {
                string result = ResourceManager.GetString("FamilyFilterLocationIsNotUniqueError", resourceCulture);
                if ((result == null)) {
                    throw new global::System.NullReferenceException("Resource string FamilyFilterLocationIsNotUniqueError is null");
                }
                return result;
            }
        }
        
        public static string FilterContainsMutuallyExclusiveFamilyFilters {
            get {
                string result = ResourceManager.GetString("FilterContainsMutuallyExclusiveFamilyFilters", resourceCulture);
                if ((result == null)) {
                    throw new global::System.NullReferenceException("Resource string FilterContainsMutuallyExclusiveFamilyFilters is null");
                }
                return result;
            }
        }
        
        public static string HiddenFamilyName(object familyName) {
            Guard.ThrowIf.Argument.IsNull(familyName, "familyName");
            string resourceString = ResourceManager.GetString("HiddenFamilyName", resourceCulture);
            if ((resourceString == null)) {
                throw new global::System.NullReferenceException("Resource string HiddenFamilyName is null");
            }
            Dictionary<string, int> parameters = new Dictionary<string, int>
            {
                {
                    "familyName",
                    0}};
            return string.Format(StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceString, new ReadOnlyDictionary<string, int>(parameters)), familyName);
        }
    }
}
