namespace Eldeza.RepositoryCommands.VCS.Handlers.Resources {
    using System;
    using System.Collections.Generic;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.RepositoryCommands.VCS.Handlers.Resources.Strings", typeof(Strings).Assembly);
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
        ///   Ищет локализованную строку, похожую на Ветки {branchesNames} с именем, совпадающим с указанным в команде, уже существуют на удалённом сервере. Переименуйте ветку..
        /// </summary>
        public static string BranchesWithNameAlreadyExistsOnTheRemoteServer_RenameYourBranch(object branchesNames) {
            Guard.ThrowIf.Argument.IsNull(branchesNames, nameof(branchesNames));
            string value = ResourceManager.GetString("BranchesWithNameAlreadyExistsOnTheRemoteServer_RenameYourBranch", resourceCulture);
            if (value is null)
                throw new NullReferenceException("Resource string BranchesWithNameAlreadyExistsOnTheRemoteServer_RenameYourBranch is null");

            var arguments = new Dictionary<string, int>
            {
                { "branchesNames", 0 },
            };

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, arguments),
				branchesNames);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Стрипанье болтающихся коммитов не поддерживается. Сначала выполните операцию &quot;Выставить&quot;..
        /// </summary>
        public static string NonlocalCommitStripError {
            get {
                string value = ResourceManager.GetString("NonlocalCommitStripError", resourceCulture);
                if (value is null)
                    throw new NullReferenceException("Resource string NonlocalCommitStripError is null");

                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проигнорировать внесенные изменения?.
        /// </summary>
        public static string HasUncommitedChangesStripError {
            get {
                string value = ResourceManager.GetString("HasUncommitedChangesStripError", resourceCulture);
                if (value is null)
                    throw new NullReferenceException("Resource string HasUncommitedChangesStripError is null");

                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Несовместимая версия репозитория. Обновление невозможно. Обратитесь к администратору сервера для обновления программы или репозитория..
        /// </summary>
        public static string IncompatibleRepositoryVersion {
            get {
                string value = ResourceManager.GetString("IncompatibleRepositoryVersion", resourceCulture);
                if (value is null)
                    throw new NullReferenceException("Resource string IncompatibleRepositoryVersion is null");

                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невыставленные коммиты не будут удалены: {error}.
        /// </summary>
        public static string CanNotStrip(object error) {
            Guard.ThrowIf.Argument.IsNull(error, nameof(error));
            string value = ResourceManager.GetString("CanNotStrip", resourceCulture);
            if (value is null)
                throw new NullReferenceException("Resource string CanNotStrip is null");

            var arguments = new Dictionary<string, int>
            {
                { "error", 0 },
            };

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, arguments),
				error);
        }
    }
}
