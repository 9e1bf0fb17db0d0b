namespace Eldeza.ProjectExplorer.Resources {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгим типом для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан программой StronglyTypedResourceBuilder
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.ProjectExplorer.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгим типом.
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
        ///   Ищет локализованную строку, похожую на Обзор....
        /// </summary>
        public static string Browse {
            get {
                string e = ResourceManager.GetString("Browse", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string Browse is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отмена.
        /// </summary>
        public static string Cancel {
            get {
                string e = ResourceManager.GetString("Cancel", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string Cancel is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось установить соединение с сервером.
        /// </summary>
        public static string CantConnectToTheServer {
            get {
                string e = ResourceManager.GetString("CantConnectToTheServer", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string CantConnectToTheServer is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Клонировать существующий проект.
        /// </summary>
        public static string CloneExistingProject {
            get {
                string e = ResourceManager.GetString("CloneExistingProject", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string CloneExistingProject is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть проект.
        /// </summary>
        public static string CloseProjectCommand {
            get {
                string e = ResourceManager.GetString("CloseProjectCommand", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string CloseProjectCommand is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Попытка соединения с сервером....
        /// </summary>
        public static string ConnectingToTheServer {
            get {
                string e = ResourceManager.GetString("ConnectingToTheServer", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ConnectingToTheServer is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать новый проект на сервере.
        /// </summary>
        public static string CreateNewProjectOnServer {
            get {
                string e = ResourceManager.GetString("CreateNewProjectOnServer", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string CreateNewProjectOnServer is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя.
        /// </summary>
        public static string Name_ {
            get {
                string e = ResourceManager.GetString("Name_", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string Name_ is null");
                }
                return e;
            }
        }
        
        public static string ElementSettings {
            get {
                string e = ResourceManager.GetString("ElementSettings", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ElementSettings is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введите имя.
        /// </summary>
        public static string EnterName {
            get {
                string e = ResourceManager.GetString("EnterName", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string EnterName is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        public static string Error {
            get {
                string e = ResourceManager.GetString("Error", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string Error is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Папка....
        /// </summary>
        public static string Folder {
            get {
                string e = ResourceManager.GetString("Folder", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string Folder is null");
                }
                return e;
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Create new project.
        /// </summary>
        public static string NewProjectCommand {
            get {
                string e = ResourceManager.GetString("NewProjectCommand", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string NewProjectCommand is null");
                }
                return e;
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя проекта: .
        /// </summary>
        public static string NewProjectName {
            get {
                string e = ResourceManager.GetString("NewProjectName", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string NewProjectName is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание нового проекта.
        /// </summary>
        public static string NewProjectCreation {
            get {
                string e = ResourceManager.GetString("NewProjectCreation", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string NewProjectCreation is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Готово.
        /// </summary>
        public static string Ok {
            get {
                string e = ResourceManager.GetString("Ok", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string Ok is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открыть проект....
        /// </summary>
        public static string OpenProjectCommand {
            get {
                string e = ResourceManager.GetString("OpenProjectCommand", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string OpenProjectCommand is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры продукта.
        /// </summary>
        public static string ProductSettings {
            get {
                string e = ResourceManager.GetString("ProductSettings", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ProductSettings is null");
                }
                return e;
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Продуктовая конфигурация.
        /// </summary>
        public static string ComponentConfiguration {
            get {
                string e = ResourceManager.GetString("ComponentConfiguration", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ComponentConfiguration is null");
                }
                return e;
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Конфигуратор строительных конструкций.
        /// </summary>
        public static string ConstructionConfigurator {
            get {
                string e = ResourceManager.GetString("ConstructionConfigurator", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ConstructionConfigurator is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конфигурация строительной конструкции.
        /// </summary>
        public static string ConstructionConfiguration {
            get {
                string e = ResourceManager.GetString("ConstructionConfiguration", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ConstructionConfiguration is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проект.
        /// </summary>
        public static string Project {
            get {
                string e = ResourceManager.GetString("Project", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string Project is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проводник проектов.
        /// </summary>
        public static string ProjectExplorer {
            get {
                string e = ResourceManager.GetString("ProjectExplorer", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ProjectExplorer is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название проекта:.
        /// </summary>
        public static string ProjectName {
            get {
                string e = ResourceManager.GetString("ProjectName", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ProjectName is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не указана корневая папка проекта.
        /// </summary>
        public static string ProjectRootFolderNotSelected {
            get {
                string e = ResourceManager.GetString("ProjectRootFolderNotSelected", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ProjectRootFolderNotSelected is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на На сервере уже есть проект с указанным именем.
        /// </summary>
        public static string ProjectWithTheSameNameAlreadyExistsOnTheServer {
            get {
                string e = ResourceManager.GetString("ProjectWithTheSameNameAlreadyExistsOnTheServer", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ProjectWithTheSameNameAlreadyExistsOnTheServer is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Семейства.
        /// </summary>
        public static string Families {
            get {
                string e = ResourceManager.GetString("Families", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string Families is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя удаленного проекта:.
        /// </summary>
        public static string RemoteProjectName {
            get {
                string e = ResourceManager.GetString("RemoteProjectName", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string RemoteProjectName is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите из списка проект для клонирования.
        /// </summary>
        public static string SelectAProjectForCloneFromTheList {
            get {
                string e = ResourceManager.GetString("SelectAProjectForCloneFromTheList", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string SelectAProjectForCloneFromTheList is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Адрес сервера:.
        /// </summary>
        public static string ServerUrl {
            get {
                string e = ResourceManager.GetString("ServerUrl", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ServerUrl is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Адрес сервера не задан.
        /// </summary>
        public static string ServerUrlIsNotDefined {
            get {
                string e = ResourceManager.GetString("ServerUrlIsNotDefined", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ServerUrlIsNotDefined is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки сервера....
        /// </summary>
        public static string SetupCollaborationServer {
            get {
                string e = ResourceManager.GetString("SetupCollaborationServer", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string SetupCollaborationServer is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на На сервере отсутствуют проекты для клонирования.
        /// </summary>
        public static string ThereAreNoProjectsToClone {
            get {
                string e = ResourceManager.GetString("ThereAreNoProjectsToClone", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ThereAreNoProjectsToClone is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Использовать сервер совместной работы.
        /// </summary>
        public static string UseCollaborationServer {
            get {
                string e = ResourceManager.GetString("UseCollaborationServer", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string UseCollaborationServer is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось открыть проект.
        /// </summary>
        public static string FailedToOpenProject {
            get {
                string e = ResourceManager.GetString("FailedToOpenProject", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string FailedToOpenProject is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Последние проекты.
        /// </summary>
        public static string RecentProjects {
            get {
                string e = ResourceManager.GetString("RecentProjects", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string RecentProjects is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден файл проекта.
        /// </summary>
        public static string ProjectFileNotFound {
            get {
                string e = ResourceManager.GetString("ProjectFileNotFound", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ProjectFileNotFound is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идет создание нового проекта на сервере.
        /// </summary>
        public static string CreatingNewProjectOnServer {
            get {
                string e = ResourceManager.GetString("CreatingNewProjectOnServer", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string CreatingNewProjectOnServer is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя проекта не задано.
        /// </summary>
        public static string ProjectNameNotSpecified {
            get {
                string e = ResourceManager.GetString("ProjectNameNotSpecified", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ProjectNameNotSpecified is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конфигуратор семейств.
        /// </summary>
        public static string FamilyConfigurator {
            get {
                string e = ResourceManager.GetString("FamilyConfigurator", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string FamilyConfigurator is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новое семейство.
        /// </summary>
        public static string NewFamily {
            get {
                string e = ResourceManager.GetString("NewFamily", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string NewFamily is null");
                }
                return e;
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Rename_Family_(applies_if_called_in_the_context_of_family_tree)/IDMS_RENAME_FAMILY.
        /// </summary>
        public static string RenameFamily {
            get {
                string e = ResourceManager.GetString("RenameFamily", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string RenameFamily is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переименование семейства.
        /// </summary>
        public static string FamilyRenaming {
            get {
                string e = ResourceManager.GetString("FamilyRenaming", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string FamilyRenaming is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текущее имя:.
        /// </summary>
        public static string CurrentName {
            get {
                string e = ResourceManager.GetString("CurrentName", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string CurrentName is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Указанное имя совпадает с текущим именем семейства.
        /// </summary>
        public static string FamilyNameIsEqualToTheCurrentName {
            get {
                string e = ResourceManager.GetString("FamilyNameIsEqualToTheCurrentName", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string FamilyNameIsEqualToTheCurrentName is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название семейства не задано.
        /// </summary>
        public static string FamilyNameNotSpecified {
            get {
                string e = ResourceManager.GetString("FamilyNameNotSpecified", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string FamilyNameNotSpecified is null");
                }
                return e;
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить семейство к продуктовой конфигурации.
        /// </summary>
        public static string AddFamilyToComponent {
            get {
                string e = ResourceManager.GetString("AddFamilyToComponent", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string AddFamilyToComponent is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переместить вниз.
        /// </summary>
        public static string MoveDown {
            get {
                string e = ResourceManager.GetString("MoveDown", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string MoveDown is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переместить вверх.
        /// </summary>
        public static string MoveUp {
            get {
                string e = ResourceManager.GetString("MoveUp", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string MoveUp is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить семейство из продуктовой конфигурации.
        /// </summary>
        public static string RemoveFamilyFromComponent {
            get {
                string e = ResourceManager.GetString("RemoveFamilyFromComponent", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string RemoveFamilyFromComponent is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя проекта не задано.
        /// </summary>
        public static string ProjectNameWithInvalidCharacters {
            get {
                string e = ResourceManager.GetString("ProjectNameWithInvalidCharacters", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ProjectNameWithInvalidCharacters is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импорт семейства.
        /// </summary>
        public static string ImportFamily {
            get {
                string e = ResourceManager.GetString("ImportFamily", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ImportFamily is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор продукта шаблона.
        /// </summary>
        public static string SelectTemplateProduct {
            get {
                string e = ResourceManager.GetString("SelectTemplateProduct", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string SelectTemplateProduct is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось создать проект.
        /// </summary>
        public static string FailedToCreateProject {
            get {
                string e = ResourceManager.GetString("FailedToCreateProject", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string FailedToCreateProject is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Копирование изделия.
        /// </summary>
        public static string CopyProduct {
            get {
                string e = ResourceManager.GetString("CopyProduct", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string CopyProduct is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Экспортирование изделия.
        /// </summary>
        public static string ExportProduct {
            get {
                string e = ResourceManager.GetString("ExportProduct", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ExportProduct is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Копирование комплекта документации.
        /// </summary>
        public static string CopyDocumentationSet {
            get {
                string e = ResourceManager.GetString("CopyDocumentationSet", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string CopyDocumentationSet is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Экспортирование комплекта документации.
        /// </summary>
        public static string ExportDocumentationSet {
            get {
                string e = ResourceManager.GetString("ExportDocumentationSet", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ExportDocumentationSet is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обработка команды «Удаление элемента»....
        /// </summary>
        public static string RemoveElement {
            get {
                string e = ResourceManager.GetString("RemoveElement", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string RemoveElement is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Лицензия Ventsim™ отсутствует или недействительна..
        /// </summary>
        public static string VentLicenseIsMissingOrInvalid {
            get {
                string e = ResourceManager.GetString("VentLicenseIsMissingOrInvalid", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string VentLicenseIsMissingOrInvalid is null");
                }
                return e;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Blocking&apos;ы.
        /// </summary>
        public static string BlockingProductList {
            get {
                string e = ResourceManager.GetString("BlockingProductList", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string BlockingProductList is null");
                }
                return e;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Список продуктовых конфигураций, занятых другими пользователями.
        /// </summary>
        public static string ComponentsBlockingDelete {
            get {
                string e = ResourceManager.GetString("ComponentsBlockingDelete", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ComponentsBlockingDelete is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя семейства.
        /// </summary>
        public static string FamilyName {
            get {
                string e = ResourceManager.GetString("FamilyName", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string FamilyName is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Профиль.
        /// </summary>
        public static string EditProfile {
            get {
                string e = ResourceManager.GetString("EditProfile", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string EditProfile is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Профили.
        /// </summary>
        public static string Profiles {
            get {
                string e = ResourceManager.GetString("Profiles", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string Profiles is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор профиля.
        /// </summary>
        public static string ProfileSelection {
            get {
                string e = ResourceManager.GetString("ProfileSelection", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ProfileSelection is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Экспортирование продуктовой конфигурации.
        /// </summary>
        public static string ComponentExport {
            get {
                string e = ResourceManager.GetString("ComponentExport", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ComponentExport is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Продуктовая конфигурация «{0}» проекта «{1}» была успешно экспортирована.
        /// </summary>
        public static string ComponentExportedSuccessfully(object componentName, object projectName) {
            Guard.ThrowIf.Argument.IsNull(componentName, nameof(componentName));
            Guard.ThrowIf.Argument.IsNull(projectName, nameof(projectName));
            string e = ResourceManager.GetString("ComponentExportedSuccessfully", resourceCulture);
            if (e == null) {
                throw new System.NullReferenceException("Resource string ComponentExportedSuccessfully is null");
            }
            System.Collections.Generic.Dictionary<string,int> c = new System.Collections.Generic.Dictionary<string,int>(2);
            c["componentName"] = 0;
            c["projectName"] = 1;
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(e, c), componentName, projectName);
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Путь содержит папку, отсутствующую в файловой системе или начинающуюся или оканчивающуюся на пробел..
        /// </summary>
        public static string DirectoryInPathBeginsOrEndsWithASpace {
            get {
                string e = ResourceManager.GetString("DirectoryInPathBeginsOrEndsWithASpace", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string DirectoryInPathBeginsOrEndsWithASpace is null");
                }
                return e;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Создание нового профиля таблицы.
        /// </summary>
        public static string NewTableViewProfileCreation {
            get {
                string e = ResourceManager.GetString("NewTableViewProfileCreation", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string NewTableViewProfileCreation is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Создание нового шаблона регистра документации.
        /// </summary>
        public static string NewDocumentationRegisterTemplateCreation {
            get {
                string e = ResourceManager.GetString("NewDocumentationRegisterTemplateCreation", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string NewDocumentationRegisterTemplateCreation is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Создание нового шаблона основной надписи.
        /// </summary>
        public static string NewStampTemplateCreation {
            get {
                string e = ResourceManager.GetString("NewStampTemplateCreation", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string NewStampTemplateCreation is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Профили проекта.
        /// </summary>
        public static string ProjectProfiles {
            get {
                string e = ResourceManager.GetString("ProjectProfiles", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ProjectProfiles is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Стандартные профили.
        /// </summary>
        public static string StandardProfiles {
            get {
                string e = ResourceManager.GetString("StandardProfiles", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string StandardProfiles is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Команда «{0}» была отменена по причине: «{1}»{2}«{3}».
        /// </summary>
        public static string CommandWasCanceledForTheReason(object command, object extraMessage, object reason, object separator) {
            Guard.ThrowIf.Argument.IsNull(command, nameof(command));
            Guard.ThrowIf.Argument.IsNull(extraMessage, nameof(extraMessage));
            Guard.ThrowIf.Argument.IsNull(reason, nameof(reason));
            Guard.ThrowIf.Argument.IsNull(separator, nameof(separator));
            string e = ResourceManager.GetString("CommandWasCanceledForTheReason", resourceCulture);
            if (e == null) {
                throw new System.NullReferenceException("Resource string CommandWasCanceledForTheReason is null");
            }
            System.Collections.Generic.Dictionary<string,int> c = new System.Collections.Generic.Dictionary<string,int>(4);
            c["command"] = 0;
            c["extraMessage"] = 1;
            c["reason"] = 2;
            c["separator"] = 3;
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(e, c), command, extraMessage, reason, separator);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание нового шаблона вида.
        /// </summary>
        public static string NewViewTemplateCreation {
            get {
                string e = ResourceManager.GetString("NewViewTemplateCreation", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string NewViewTemplateCreation is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание нового проекта документации.
        /// </summary>
        public static string NewDocumentationProjectCreation {
            get {
                string e = ResourceManager.GetString("NewDocumentationProjectCreation", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string NewDocumentationProjectCreation is null");
                }
                return e;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Код.
        /// </summary>
        public static string Code_ {
            get {
                string e = ResourceManager.GetString("Code_", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string Code_ is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код не задан.
        /// </summary>
        public static string EnterCode {
            get {
                string e = ResourceManager.GetString("EnterCode", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string EnterCode is null");
                }
                return e;
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление основного комплекта документации.
        /// </summary>
        public static string MainDocumentationSetAddition {
            get {
                string e = ResourceManager.GetString("MainDocumentationSetAddition", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string MainDocumentationSetAddition is null");
                }
                return e;
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение.
        /// </summary>
        public static string Mark_ {
            get {
                string e = ResourceManager.GetString("Mark_", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string Mark_ is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обозначение не задано.
        /// </summary>
        public static string EnterMark {
            get {
                string e = ResourceManager.GetString("EnterMark", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string EnterMark is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование шаблона вида.
        /// </summary>
        public static string EditViewTemplate {
            get {
                string e = ResourceManager.GetString("EditViewTemplate", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string EditViewTemplate is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование профиля выбора соединения элементов.
        /// </summary>
        public static string EditJointElementsSelectionProfile {
            get {
                string e = ResourceManager.GetString("EditJointElementsSelectionProfile", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string EditJointElementsSelectionProfile is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание профиля сопоставления IFC.
        /// </summary>
        public static string NewIfcMappingProfileCreation {
            get {
                string e = ResourceManager.GetString("NewIfcMappingProfileCreation", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string NewIfcMappingProfileCreation is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование профиля сопоставления IFC.
        /// </summary>
        public static string EditIfcMappingProfile {
            get {
                string e = ResourceManager.GetString("EditIfcMappingProfile", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string EditIfcMappingProfile is null");
                }
                return e;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Обработка команды.
        /// </summary>
        public static string ProcessingCommand {
            get {
                string e = ResourceManager.GetString("ProcessingCommand", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ProcessingCommand is null");
                }
                return e;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Файлы нового репозитрия «{0}» будут удалены..
        /// </summary>
        public static string FilesOfTheNewRepositoryWillBeDeleted(object repository) {
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
            string e = ResourceManager.GetString("FilesOfTheNewRepositoryWillBeDeleted", resourceCulture);
            if (e == null) {
                throw new System.NullReferenceException("Resource string FilesOfTheNewRepositoryWillBeDeleted is null");
            }
            System.Collections.Generic.Dictionary<string,int> c = new System.Collections.Generic.Dictionary<string,int>(1);
            c["repository"] = 0;
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(e, c), repository);
        }

        /// <summary>
        ///   Looks up a localized string similar to Шаблоны проекта.
        /// </summary>
        public static string ProjectTemplates {
            get {
                string e = ResourceManager.GetString("ProjectTemplates", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ProjectTemplates is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Стандартные шаблоны.
        /// </summary>
        public static string StandardTemplates {
            get {
                string e = ResourceManager.GetString("StandardTemplates", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string StandardTemplates is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблоны.
        /// </summary>
        public static string Templates {
            get {
                string e = ResourceManager.GetString("Templates", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string Templates is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор шаблона.
        /// </summary>
        public static string TemplateSelection {
            get {
                string e = ResourceManager.GetString("TemplateSelection", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string TemplateSelection is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка....
        /// </summary>
        public static string Loading {
            get {
                string e = ResourceManager.GetString("Loading", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string Loading is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблон проекта.
        /// </summary>
        public static string ProjectTemplate {
            get {
                string e = ResourceManager.GetString("ProjectTemplate", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ProjectTemplate is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось создать проект из шаблона.
        /// </summary>
        public static string FailedToCreateProjectFromTemplate {
            get {
                string e = ResourceManager.GetString("FailedToCreateProjectFromTemplate", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string FailedToCreateProjectFromTemplate is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден файл проекта шаблона.
        /// </summary>
        public static string TemplateProjectFileNotFound {
            get {
                string e = ResourceManager.GetString("TemplateProjectFileNotFound", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string TemplateProjectFileNotFound is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание проекта из шаблона.
        /// </summary>
        public static string CreateProjectFromTemplate {
            get {
                string e = ResourceManager.GetString("CreateProjectFromTemplate", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string CreateProjectFromTemplate is null");
                }
                return e;
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип выноски.
        /// </summary>
        public static string LeaderType {
            get {
                string e = ResourceManager.GetString("LeaderType", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string LeaderType is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание шаблона выноски.
        /// </summary>
        public static string LeaderTemplateCreation {
            get {
                string e = ResourceManager.GetString("LeaderTemplateCreation", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string LeaderTemplateCreation is null");
                }
                return e;
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Проект с таким именем уже есть на сервере, продолжить работу без синхронизации данных?.
        /// </summary>
        public static string ProjectWithTheSameNameAlreadyExists {
            get {
                string e = ResourceManager.GetString("ProjectWithTheSameNameAlreadyExists", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ProjectWithTheSameNameAlreadyExists is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось получить перечень шаблонов проекта.
        /// </summary>
        public static string FailedToGetProjectTemplates {
            get {
                string e = ResourceManager.GetString("FailedToGetProjectTemplates", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string FailedToGetProjectTemplates is null");
                }
                return e;
            }
        }

        public static string FailedToGetProjectTemplatesDueToTheReason(object reason) {
            Guard.ThrowIf.Argument.IsNull(reason, nameof(reason));
            string e = ResourceManager.GetString("FailedToGetProjectTemplatesDueToTheReason", resourceCulture);
            if (e == null) {
                throw new System.NullReferenceException("Resource string FailedToGetProjectTemplatesDueToTheReason is null");
            }
            System.Collections.Generic.Dictionary<string,int> c = new System.Collections.Generic.Dictionary<string,int>(1);
            c["reason"] = 0;
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(e, c), reason);
        }

        /// <summary>
        ///   Looks up a localized string similar to Папка «{0}» не существует или превышена максимальная длина пути..
        /// </summary>
        public static string FolderNotExistsOrPathIsTooLong(object folderPath) {
            Guard.ThrowIf.Argument.IsNull(folderPath, nameof(folderPath));
            string e = ResourceManager.GetString("FolderNotExistsOrPathIsTooLong", resourceCulture);
            if (e == null) {
                throw new System.NullReferenceException("Resource string FolderNotExistsOrPathIsTooLong is null");
            }
            System.Collections.Generic.Dictionary<string,int> c = new System.Collections.Generic.Dictionary<string,int>(1);
            c["folderPath"] = 0;
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(e, c), folderPath);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось выбрать указанную папку..
        /// </summary>
        public static string FailedToSelectTheSpecifiedFolder {
            get {
                string e = ResourceManager.GetString("FailedToSelectTheSpecifiedFolder", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string FailedToSelectTheSpecifiedFolder is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось открыть диалоговое окно выбора папки..
        /// </summary>
        public static string FailedToOpenFolderSelectionDialog {
            get {
                string e = ResourceManager.GetString("FailedToOpenFolderSelectionDialog", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string FailedToOpenFolderSelectionDialog is null");
                }
                return e;
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Сервер совместной работы.
        /// </summary>
        public static string CollaborationServerConfiguration {
            get {
                string e = ResourceManager.GetString("CollaborationServerConfiguration", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string CollaborationServerConfiguration is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на http://сервер:порт.
        /// </summary>
        public static string CollaborationServerUrlWatermark {
            get {
                string e = ResourceManager.GetString("CollaborationServerUrlWatermark", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string CollaborationServerUrlWatermark is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя проекта на сервере.
        /// </summary>
        public static string CollaborationRemoteProjectNameWatermark {
            get {
                string e = ResourceManager.GetString("CollaborationRemoteProjectNameWatermark", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string CollaborationRemoteProjectNameWatermark is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль КОМПАС-3D не загружен..
        /// </summary>
        public static string C3dModuleNotLoaded {
            get {
                string e = ResourceManager.GetString("C3dModuleNotLoaded", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string C3dModuleNotLoaded is null");
                }
                return e;
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Построение проекции.
        /// </summary>
        public static string ProjectionBuildingInProgressAnnotation {
            get {
                string e = ResourceManager.GetString("ProjectionBuildingInProgressAnnotation", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string ProjectionBuildingInProgressAnnotation is null");
                }
                return e;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание профиля выбора соединения элементов.
        /// </summary>
        public static string NewJointElementsSelectionProfileCreation {
            get {
                string e = ResourceManager.GetString("NewJointElementsSelectionProfileCreation", resourceCulture);
                if (e == null) {
                    throw new System.NullReferenceException("Resource string NewJointElementsSelectionProfileCreation is null");
                }
                return e;
            }
        }
    }
}
