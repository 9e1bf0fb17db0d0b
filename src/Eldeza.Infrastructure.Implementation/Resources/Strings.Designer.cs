namespace Eldeza.Infrastructure.Implementation.Resources {
    using System;
    using Prisarix.Common.Guard;
    
    
    /// <summary>
    ///   Класс ресурсов со строго типизированными параметрами, используется для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически при помощи StronglyTypedResourceBuilder
    // Класс с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл рнсх и запустите ResGen
    // снова либо перезагрузите VS.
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.Infrastructure.Implementation.Resources.Strings", typeof(Strings).Assembly);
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
        ///   Возвращает отформатированную строку, основанную на шаблоне, который ищется по имени &apos;ВерсияОС&apos;.
        /// </summary>
        public static string ВерсияОС(object OSVersion, object processorArchitecture) {
            Guard.ThrowIf.Argument.IsNull(OSVersion);
            Guard.ThrowIf.Argument.IsNull(processorArchitecture);
            string resourceTemplate = ResourceManager.GetString("ВерсияОС", resourceCulture);
            if (resourceTemplate == null)
                throw new NullReferenceException("Resource string ВерсияОС is null");
            System.Collections.Generic.Dictionary<string, int> replaceMap = new System.Collections.Generic.Dictionary<string, int>{{"OSVersion", 0}, {"processorArchitecture", 1}};
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceTemplate, replaceMap), OSVersion, processorArchitecture);
        }
        
        /// <summary>
        ///   Возвращает отформатированную строку, основанную на шаблоне, который ищется по имени &apos;ВерсияПродукта&apos;.
        /// </summary>
        public static string ВерсияПродукта(object platform, object productVersion) {
            Guard.ThrowIf.Argument.IsNull(platform);
            Guard.ThrowIf.Argument.IsNull(productVersion);
            string resourceTemplate = ResourceManager.GetString("ВерсияПродукта", resourceCulture);
            if (resourceTemplate == null)
                throw new NullReferenceException("Resource string ВерсияПродукта is null");
            System.Collections.Generic.Dictionary<string, int> replaceMap = new System.Collections.Generic.Dictionary<string, int>{{"platform", 0}, {"productVersion", 1}};
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceTemplate, replaceMap), platform, productVersion);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Информация об ошибке отправлена в службу поддержки Prisarix. В ближайшее время с Вами свяжутся по указанной электронной почте.
        /// </summary>
        public static string ИнформацияОбОшибкеОтправлена {
            get {
                
                string value = ResourceManager.GetString("ИнформацияОбОшибкеОтправлена", resourceCulture);
                if (value == null)
                    throw new NullReferenceException("Resource string ИнформацияОбОшибкеОтправлена is null");
                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отзыв был отправлен в службу поддержки.
        /// </summary>
        public static string ОтзывБылОтправлен {
            get {
                
                string value = ResourceManager.GetString("ОтзывБылОтправлен", resourceCulture);
                if (value == null)
                    throw new NullReferenceException("Resource string ОтзывБылОтправлен is null");
                return value;
            }
        }
        
        /// <summary>
        ///   Возвращает отформатированную строку, основанную на шаблоне, который ищется по имени &apos;ОтзывОПрограммеОт&apos;.
        /// </summary>
        public static string ОтзывОПрограммеОт(object email) {
            Guard.ThrowIf.Argument.IsNull(email);
            string resourceTemplate = ResourceManager.GetString("ОтзывОПрограммеОт", resourceCulture);
            if (resourceTemplate == null)
                throw new NullReferenceException("Resource string ОтзывОПрограммеОт is null");
            System.Collections.Generic.Dictionary<string, int> replaceMap = new System.Collections.Generic.Dictionary<string, int>{{"email", 0}};
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceTemplate, replaceMap), email);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отправка отзыва.
        /// </summary>
        public static string ОтправкаОтзыва {
            get {
                
                string value = ResourceManager.GetString("ОтправкаОтзыва", resourceCulture);
                if (value == null)
                    throw new NullReferenceException("Resource string ОтправкаОтзыва is null");
                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отправка сообщения об ошибке.
        /// </summary>
        public static string ОтправкаСообщенияОбОшибке {
            get {
                
                string value = ResourceManager.GetString("ОтправкаСообщенияОбОшибке", resourceCulture);
                if (value == null)
                    throw new NullReferenceException("Resource string ОтправкаСообщенияОбОшибке is null");
                return value;
            }
        }
        
        /// <summary>
        ///   Возвращает отформатированную строку, основанную на шаблоне, который ищется по имени &apos;ОшибкаОтправкиСообщения&apos;.
        /// </summary>
        public static string ОшибкаОтправкиСообщения(object delimiter, object message) {
            Guard.ThrowIf.Argument.IsNull(delimiter);
            Guard.ThrowIf.Argument.IsNull(message);
            string resourceTemplate = ResourceManager.GetString("ОшибкаОтправкиСообщения", resourceCulture);
            if (resourceTemplate == null)
                throw new NullReferenceException("Resource string ОшибкаОтправкиСообщения is null");
            System.Collections.Generic.Dictionary<string, int> replaceMap = new System.Collections.Generic.Dictionary<string, int>{{"delimiter", 0}, {"message", 1}};
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceTemplate, replaceMap), delimiter, message);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверьте ваше соединение с интернетом и повторите попытку.
        /// </summary>
        public static string ПроверьтеВашеСоединение {
            get {
                
                string value = ResourceManager.GetString("ПроверьтеВашеСоединение", resourceCulture);
                if (value == null)
                    throw new NullReferenceException("Resource string ПроверьтеВашеСоединение is null");
                return value;
            }
        }
        
        /// <summary>
        ///   Возвращает отформатированную строку, основанную на шаблоне, который ищется по имени &apos;Продукт&apos;.
        /// </summary>
        public static string Продукт(object productName) {
            Guard.ThrowIf.Argument.IsNull(productName);
            string resourceTemplate = ResourceManager.GetString("Продукт", resourceCulture);
            if (resourceTemplate == null)
                throw new NullReferenceException("Resource string Продукт is null");
            System.Collections.Generic.Dictionary<string, int> replaceMap = new System.Collections.Generic.Dictionary<string, int>{{"productName", 0}};
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceTemplate, replaceMap), productName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение направлено в службу поддержки. В ближайшее время с Вами свяжутся по указанной электронной почте.
        /// </summary>
        public static string СообщениеОтправлено {
            get {
                
                string value = ResourceManager.GetString("СообщениеОтправлено", resourceCulture);
                if (value == null)
                    throw new NullReferenceException("Resource string СообщениеОтправлено is null");
                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Спасибо за помощь!.
        /// </summary>
        public static string СпасибоЗаПомощь {
            get {
                
                string value = ResourceManager.GetString("СпасибоЗаПомощь", resourceCulture);
                if (value == null)
                    throw new NullReferenceException("Resource string СпасибоЗаПомощь is null");
                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл пользовательских данных не найден.
        /// </summary>
        public static string ФайлПользовательскихДанныхНеНайден {
            get {
                
                string value = ResourceManager.GetString("ФайлПользовательскихДанныхНеНайден", resourceCulture);
                if (value == null)
                    throw new NullReferenceException("Resource string ФайлПользовательскихДанныхНеНайден is null");
                return value;
            }
        }
    }
}
