namespace Eldeza.ProjectErrorsNotification.UI.Resources {
    using System;


    /// <summary>
    ///   The texts of the deprecated instances notification and window.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Eldeza.ProjectErrorsNotification.UI.Resources.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Wykryto wystąpienia usuniętych komponentów: instances.
        /// </summary>
        internal static string RemovedComponentInstancesDetected(object instances) {
            return Format("RemovedComponentInstancesDetected", instances);
        }

        /// <summary>
        ///   Wystąpienia usuniętych komponentów: instances. Usuń je lub przywróć komponenty.
        /// </summary>
        internal static string RemovedInstances(object instances) {
            return Format("RemovedInstances", instances);
        }

        /// <summary>
        ///   szt.
        /// </summary>
        internal static string Psc_ => Get("Psc_");

        /// <summary>
        ///   Napraw
        /// </summary>
        internal static string Fix => Get("Fix");

        private static string Get(string name) {
            string resource = ResourceManager.GetString(name, resourceCulture);
            if (resource is null)
                throw new NullReferenceException("Resource string " + name + " is null");

            return resource;
        }

        private static string Format(string name, object instances) {
            Guard.ThrowIf.Argument.IsNull(instances, nameof(instances));

            var placeholders = new System.Collections.Generic.Dictionary<string, int> { { "instances", 0 } };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(Get(name), placeholders), instances);
        }
    }
}
