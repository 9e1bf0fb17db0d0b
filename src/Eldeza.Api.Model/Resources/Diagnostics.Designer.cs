namespace Eldeza.Api.Model.Resources {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан средством StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Diagnostics {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Diagnostics() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.Api.Model.Resources.Diagnostics", typeof(Diagnostics).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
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
        ///   Ищет локализованную строку, похожую на Unexpected build error.
        /// </summary>
        public static string UnexpectedBuildError {
            get {
                return ResourceManager.GetString("UnexpectedBuildError", resourceCulture) ?? throw new NullReferenceException("Resource string UnexpectedBuildError is null");
            }
        }
            /// <summary>
        ///   Looks up a localized string similar to Product {0} holds an instance of a product that is not in this exchange model.
        /// </summary>
        public static string InstanceOfProductOutsideModel {
            get {
                return ResourceManager.GetString("InstanceOfProductOutsideModel", resourceCulture) ?? throw new NullReferenceException("Resource string InstanceOfProductOutsideModel is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Product {0} holds an instance whose system is not in this exchange model.
        /// </summary>
        public static string InstanceOfSystemOutsideModel {
            get {
                return ResourceManager.GetString("InstanceOfSystemOutsideModel", resourceCulture) ?? throw new NullReferenceException("Resource string InstanceOfSystemOutsideModel is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Products {0} and {1} have the same key property values.
        /// </summary>
        public static string ProductsWithSameKeyProperties {
            get {
                return ResourceManager.GetString("ProductsWithSameKeyProperties", resourceCulture) ?? throw new NullReferenceException("Resource string ProductsWithSameKeyProperties is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Linear product {0} has no length greater than zero.
        /// </summary>
        public static string LinearProductLengthNotPositive {
            get {
                return ResourceManager.GetString("LinearProductLengthNotPositive", resourceCulture) ?? throw new NullReferenceException("Resource string LinearProductLengthNotPositive is null");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Linear product {0} has no profile sizes greater than zero.
        /// </summary>
        public static string LinearProductProfileNotPositive {
            get {
                return ResourceManager.GetString("LinearProductProfileNotPositive", resourceCulture) ?? throw new NullReferenceException("Resource string LinearProductProfileNotPositive is null");
            }
        }
    }
}
