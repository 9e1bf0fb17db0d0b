#nullable enable
namespace Eldeza.CadAutomaticTraceRouting.Commands.Resources {
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings {
        private static global::System.Resources.ResourceManager? resourceMan;

        private static global::System.Globalization.CultureInfo? resourceCulture;

        internal Strings() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.CadAutomaticTraceRouting.Commands.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo? Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The start and end traces have different systems and constructions. Yes: apply the start trace&#x27;s, No: apply the end trace&#x27;s..
        /// </summary>
        internal static string ApplyStartOrEndSystemAndConstructionQuestion => ResourceManager.GetString("ApplyStartOrEndSystemAndConstructionQuestion", resourceCulture) ?? throw new NullReferenceException("Resource string ApplyStartOrEndSystemAndConstructionQuestion is null");

        /// <summary>
        ///   Looks up a localized string similar to Failed to connect the objects by a trace.
        /// </summary>
        internal static string FailedToConnectObjectsByTrace => ResourceManager.GetString("FailedToConnectObjectsByTrace", resourceCulture) ?? throw new NullReferenceException("Resource string FailedToConnectObjectsByTrace is null");

        /// <summary>
        ///   Looks up a localized string similar to There is no object connection point at the specified point.
        /// </summary>
        internal static string NoObjectConnectionPointAtSpecifiedPoint => ResourceManager.GetString("NoObjectConnectionPointAtSpecifiedPoint", resourceCulture) ?? throw new NullReferenceException("Resource string NoObjectConnectionPointAtSpecifiedPoint is null");

        /// <summary>
        ///   Looks up a localized string similar to Route a trace automatically.
        /// </summary>
        internal static string RouteTraceAutomatically => ResourceManager.GetString("RouteTraceAutomatically", resourceCulture) ?? throw new NullReferenceException("Resource string RouteTraceAutomatically is null");

        /// <summary>
        ///   Looks up a localized string similar to Select the end connection point.
        /// </summary>
        internal static string SelectEndConnectionPoint => ResourceManager.GetString("SelectEndConnectionPoint", resourceCulture) ?? throw new NullReferenceException("Resource string SelectEndConnectionPoint is null");

        /// <summary>
        ///   Looks up a localized string similar to Select the start connection point.
        /// </summary>
        internal static string SelectStartConnectionPoint => ResourceManager.GetString("SelectStartConnectionPoint", resourceCulture) ?? throw new NullReferenceException("Resource string SelectStartConnectionPoint is null");

        /// <summary>
        ///   Looks up a localized string similar to Straight section.
        /// </summary>
        internal static string StraightSection => ResourceManager.GetString("StraightSection", resourceCulture) ?? throw new NullReferenceException("Resource string StraightSection is null");

        /// <summary>
        ///   Looks up a localized string similar to The systems and constructions don&#x27;t match.
        /// </summary>
        internal static string SystemAndConstructionDontMatch => ResourceManager.GetString("SystemAndConstructionDontMatch", resourceCulture) ?? throw new NullReferenceException("Resource string SystemAndConstructionDontMatch is null");

        /// <summary>
        ///   Looks up a localized string similar to The start and end connection points must belong to distinct objects.
        /// </summary>
        internal static string TheStartAndEndConnectionPointsMustBelongToDistinctObjects => ResourceManager.GetString("TheStartAndEndConnectionPointsMustBelongToDistinctObjects", resourceCulture) ?? throw new NullReferenceException("Resource string TheStartAndEndConnectionPointsMustBelongToDistinctObjects is null");

        /// <summary>
        ///   Looks up a localized string similar to The trace preview is unavailable: {0}.
        /// </summary>
        internal static string TracePreviewIsUnavailable(object reason) => string.Format(resourceCulture, ResourceManager.GetString("TracePreviewIsUnavailable", resourceCulture) ?? throw new NullReferenceException("Resource string TracePreviewIsUnavailable is null"), reason);

        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        internal static string Warning => ResourceManager.GetString("Warning", resourceCulture) ?? throw new NullReferenceException("Resource string Warning is null");
    }
}
