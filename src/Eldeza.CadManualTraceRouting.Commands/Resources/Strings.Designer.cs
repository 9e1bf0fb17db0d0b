namespace Eldeza.CadManualTraceRouting.Commands.Resources {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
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
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.CadManualTraceRouting.Commands.Resources.Strings", typeof(Strings).Assembly);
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
        
        public static string NoMatchingComponentsToRouteTraceFound {
            get {
                string resourceValue = ResourceManager.GetString("NoMatchingComponentsToRouteTraceFound", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string NoMatchingComponentsToRouteTraceFound is null"); }
                return resourceValue;
            }
        }
        
        public static string TraceRouting {
            get {
                string resourceValue = ResourceManager.GetString("TraceRouting", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string TraceRouting is null"); }
                return resourceValue;
            }
        }
        
        public static string RoutingTraceAxis {
            get {
                string resourceValue = ResourceManager.GetString("RoutingTraceAxis", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string RoutingTraceAxis is null"); }
                return resourceValue;
            }
        }
        
        public static string SelectEndPoint {
            get {
                string resourceValue = ResourceManager.GetString("SelectEndPoint", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string SelectEndPoint is null"); }
                return resourceValue;
            }
        }
        
        public static string SelectGraphics {
            get {
                string resourceValue = ResourceManager.GetString("SelectGraphics", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string SelectGraphics is null"); }
                return resourceValue;
            }
        }
        
        public static string SelectStartPoint {
            get {
                string resourceValue = ResourceManager.GetString("SelectStartPoint", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string SelectStartPoint is null"); }
                return resourceValue;
            }
        }
        
        public static string NoJointElementToCloseTraceRoute {
            get {
                string resourceValue = ResourceManager.GetString("NoJointElementToCloseTraceRoute", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string NoJointElementToCloseTraceRoute is null"); }
                return resourceValue;
            }
        }
        
        public static string RouteAndIncutUsingOnlyExistingAngles {
            get {
                string resourceValue = ResourceManager.GetString("RouteAndIncutUsingOnlyExistingAngles", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string RouteAndIncutUsingOnlyExistingAngles is null"); }
                return resourceValue;
            }
        }
        
        public static string AvailableJointElements {
            get {
                string resourceValue = ResourceManager.GetString("AvailableJointElements", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string AvailableJointElements is null"); }
                return resourceValue;
            }
        }
        
        public static string JointElementsSelectionProfile {
            get {
                string resourceValue = ResourceManager.GetString("JointElementsSelectionProfile", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string JointElementsSelectionProfile is null"); }
                return resourceValue;
            }
        }
        
        public static string UsedJointElements {
            get {
                string resourceValue = ResourceManager.GetString("UsedJointElements", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string UsedJointElements is null"); }
                return resourceValue;
            }
        }
        
        public static string JointElementSelection {
            get {
                string resourceValue = ResourceManager.GetString("JointElementSelection", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string JointElementSelection is null"); }
                return resourceValue;
            }
        }
        
        public static string Ok {
            get {
                string resourceValue = ResourceManager.GetString("Ok", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string Ok is null"); }
                return resourceValue;
            }
        }
        
        public static string Constructive {
            get {
                string resourceValue = ResourceManager.GetString("Constructive", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string Constructive is null"); }
                return resourceValue;
            }
        }
        
        public static string Fixation {
            get {
                string resourceValue = ResourceManager.GetString("Fixation", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string Fixation is null"); }
                return resourceValue;
            }
        }
        
        public static string System {
            get {
                string resourceValue = ResourceManager.GetString("System", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string System is null"); }
                return resourceValue;
            }
        }
        
        public static string GetParametersFromOtherTrace {
            get {
                string resourceValue = ResourceManager.GetString("GetParametersFromOtherTrace", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string GetParametersFromOtherTrace is null"); }
                return resourceValue;
            }
        }
        
        public static string SelectTrace {
            get {
                string resourceValue = ResourceManager.GetString("SelectTrace", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string SelectTrace is null"); }
                return resourceValue;
            }
        }
        
        public static string ConstructiveSelect {
            get {
                string resourceValue = ResourceManager.GetString("ConstructiveSelect", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string ConstructiveSelect is null"); }
                return resourceValue;
            }
        }
        
        public static string Height {
            get {
                string resourceValue = ResourceManager.GetString("Height", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string Height is null"); }
                return resourceValue;
            }
        }
        
        public static string Profile {
            get {
                string resourceValue = ResourceManager.GetString("Profile", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string Profile is null"); }
                return resourceValue;
            }
        }
        
        public static string Width {
            get {
                string resourceValue = ResourceManager.GetString("Width", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string Width is null"); }
                return resourceValue;
            }
        }
        
        public static string Cancel {
            get {
                string resourceValue = ResourceManager.GetString("Cancel", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string Cancel is null"); }
                return resourceValue;
            }
        }
        
        public static string Reset {
            get {
                string resourceValue = ResourceManager.GetString("Reset", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string Reset is null"); }
                return resourceValue;
            }
        }
        
        public static string AddConstructive {
            get {
                string resourceValue = ResourceManager.GetString("AddConstructive", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string AddConstructive is null"); }
                return resourceValue;
            }
        }
        
        public static string NoConstructiveSelected {
            get {
                string resourceValue = ResourceManager.GetString("NoConstructiveSelected", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string NoConstructiveSelected is null"); }
                return resourceValue;
            }
        }
        
        public static string Remove {
            get {
                string resourceValue = ResourceManager.GetString("Remove", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string Remove is null"); }
                return resourceValue;
            }
        }
        
        public static string NoSystemToRouteTraceFound {
            get {
                string resourceValue = ResourceManager.GetString("NoSystemToRouteTraceFound", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string NoSystemToRouteTraceFound is null"); }
                return resourceValue;
            }
        }
        
        public static string ChangeRoutingSystemAndConstructionQuestion {
            get {
                string resourceValue = ResourceManager.GetString("ChangeRoutingSystemAndConstructionQuestion", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string ChangeRoutingSystemAndConstructionQuestion is null"); }
                return resourceValue;
            }
        }
        
        public static string SystemAndConstructionDontMatch {
            get {
                string resourceValue = ResourceManager.GetString("SystemAndConstructionDontMatch", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string SystemAndConstructionDontMatch is null"); }
                return resourceValue;
            }
        }
        
        public static string Construction {
            get {
                string resourceValue = ResourceManager.GetString("Construction", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string Construction is null"); }
                return resourceValue;
            }
        }
        
        public static string NoConstruction {
            get {
                string resourceValue = ResourceManager.GetString("NoConstruction", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string NoConstruction is null"); }
                return resourceValue;
            }
        }
        
        public static string RouteTrace {
            get {
                string resourceValue = ResourceManager.GetString("RouteTrace", resourceCulture);
                if (resourceValue == null) { throw new global::System.NullReferenceException("Resource string RouteTrace is null"); }
                return resourceValue;
            }
        }
    }
}
