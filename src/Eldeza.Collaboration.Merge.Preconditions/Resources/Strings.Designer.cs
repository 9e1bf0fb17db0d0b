namespace Eldeza.Collaboration.Merge.Preconditions.Resources
{
    using Prisarix.Common.StringFormatUtils;
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.Collaboration.Merge.Preconditions.Resources.Strings", typeof(Strings).Assembly);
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
        
        /// <summary>
        ///   Looks up a localized string similar to Collaboration merge precondition in &apos;{inBranch}&apos; branch violated: {violationDescription}.
        /// </summary>
        public static string MergePreconditionFailed(object inBranch, object violationDescription) {
            string format = ResourceManager.GetString("MergePreconditionFailed", resourceCulture) ?? throw new NullReferenceException("Resource string MergePreconditionFailed is null");
            var namesToIndices = new Dictionary<string, int>
            {
                ["inBranch"] = 0,
                ["violationDescription"] = 1
            };
            return string.Format(StringFormatUtils.ReplaceNamedArgumentsByDigits(format, namesToIndices), inBranch, violationDescription);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to local.
        /// </summary>
        public static string InLocalBranch {
            get {
                return ResourceManager.GetString("InLocalBranch", resourceCulture) ?? throw new NullReferenceException("Resource string InLocalBranch is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to other.
        /// </summary>
        public static string InOtherBranch {
            get {
                return ResourceManager.GetString("InOtherBranch", resourceCulture) ?? throw new NullReferenceException("Resource string InOtherBranch is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to cyclic dependency between products detected.
        /// </summary>
        public static string PreconditionViolationDescriptionProductCyclicDependency {
            get {
                return ResourceManager.GetString("PreconditionViolationDescriptionProductCyclicDependency", resourceCulture) ?? throw new NullReferenceException("Resource string PreconditionViolationDescriptionProductCyclicDependency is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to product prohibited by product family exclusivity constraint detected.
        /// </summary>
        public static string PreconditionViolationDescriptionFamilyExclusivityInAvailableProduct {
            get {
                return ResourceManager.GetString("PreconditionViolationDescriptionFamilyExclusivityInAvailableProduct", resourceCulture) ?? throw new NullReferenceException("Resource string PreconditionViolationDescriptionFamilyExclusivityInAvailableProduct is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to product &apos;{productName}&apos; in &apos;{inDeprecatedBranch}&apos; branch is prohibited by product family exclusivity constraint detected in &apos;{inAvailableBranch}&apos; branch.
        /// </summary>
        public static string PreconditionViolationDescriptionFamilyExclusivityInDeprecatedProduct(object productName, object inDeprecatedBranch, object inAvailableBranch) {
            string format = ResourceManager.GetString("PreconditionViolationDescriptionFamilyExclusivityInDeprecatedProduct", resourceCulture) ?? throw new NullReferenceException("Resource string PreconditionViolationDescriptionFamilyExclusivityInDeprecatedProduct is null");
            var namesToIndices = new Dictionary<string, int>
            {
                ["productName"] = 0,
                ["inDeprecatedBranch"] = 1,
                ["inAvailableBranch"] = 2
            };
            return string.Format(StringFormatUtils.ReplaceNamedArgumentsByDigits(format, namesToIndices), productName, inDeprecatedBranch, inAvailableBranch);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to non-deprecated product with deprecated instance detected.
        /// </summary>
        public static string PreconditionViolationDescriptionDeprecatedProductAvailableInstances {
            get {
                return ResourceManager.GetString("PreconditionViolationDescriptionDeprecatedProductAvailableInstances", resourceCulture) ?? throw new NullReferenceException("Resource string PreconditionViolationDescriptionDeprecatedProductAvailableInstances is null");
            }
        }
    }
}
