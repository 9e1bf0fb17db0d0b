namespace Eldeza.ProjectErrorsNotification.Resources {
    using System;
    
    
    /// <summary>
    ///   Wykorzysywany do lokalizacji, tworzony przez wykasujc kod.
    /// </summary>
    // Ta klasa zostaa wygenerowana za pomoc narzdzia StronglyTypedResourceBuilder
    // klasa za pomoc narzdzia takiego jak ResGen lub Visual Studio.
    // Aby doda lub usun element, zaktualizuj plik .ResX, a nastpnie ponownie uruchom narzdzie ResGen
    // z opcj /str lub ponownie utwrz projekt programu VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystpienie ResourceManager uytej przez t klas.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.ProjectErrorsNotification.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesania waciwo CurrentUICulture bieccego wtku dla wszystkich
        ///   przypadkw wyszukiwania zasobw za pomoc tej klasy wzowej.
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
        ///   Zwraca cigy sformatowany w cigu bazowym Wykryto cykliczn zalenoc product_instance_name typu product_instance w product_name typie produktu.&lt;br /&gt;Pro pooczy si z administratorem systemu..
        /// </summary>
        public static string CyclicDependencyDetected(object productInstanceName, object productName) {
            Guard.ThrowIf.Argument.IsNull(productInstanceName, nameof(productInstanceName));
            Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));


            string resourceFormat = ResourceManager.GetString("CyclicDependencyDetected", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string CyclicDependencyDetected is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"productInstanceName", 0},{"productName", 1}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , productInstanceName, productName);
        }


        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym Znaleziono produkt nastpcy z tym samym id: id w produktach names. .
        /// </summary>
        public static string NextProductsHaveTheSameId(object id, object names) {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));
            Guard.ThrowIf.Argument.IsNull(names, nameof(names));


            string resourceFormat = ResourceManager.GetString("NextProductsHaveTheSameId", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string NextProductsHaveTheSameId is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"id", 0},{"names", 1}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , id, names);
        }


        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym Znaleziono rodzin nastpcy z tym samym id: id w rodzinach names. .
        /// </summary>
        public static string NextFamiliesHaveTheSameId(object id, object names) {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));
            Guard.ThrowIf.Argument.IsNull(names, nameof(names));


            string resourceFormat = ResourceManager.GetString("NextFamiliesHaveTheSameId", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string NextFamiliesHaveTheSameId is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"id", 0},{"names", 1}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , id, names);
        }


        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym Nieaktualna opcja punktu czenia: command_name (ilo: count) produktu product_name. &lt;br /&gt;Nale wykona polecenie Uaktualnij wszystko..
        /// </summary>
        public static string OutdatedConnectionPointOptionWasFound(object commandName, object count, object productName) {
            Guard.ThrowIf.Argument.IsNull(commandName, nameof(commandName));
            Guard.ThrowIf.Argument.IsNull(count, nameof(count));
            Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));


            string resourceFormat = ResourceManager.GetString("OutdatedConnectionPointOptionWasFound", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string OutdatedConnectionPointOptionWasFound is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"commandName", 0},{"count", 1},{"productName", 2}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , commandName, count, productName);
        }


        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym Nieaktualna opcja siatki: command_name (ilo: count) produktu product_name. &lt;br /&gt;Nale wykona polecenie Uaktualnij wszystko..
        /// </summary>
        public static string OutdatedMeshOptionWasFound(object commandName, object count, object productName) {
            Guard.ThrowIf.Argument.IsNull(commandName, nameof(commandName));
            Guard.ThrowIf.Argument.IsNull(count, nameof(count));
            Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));


            string resourceFormat = ResourceManager.GetString("OutdatedMeshOptionWasFound", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string OutdatedMeshOptionWasFound is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"commandName", 0},{"count", 1},{"productName", 2}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , commandName, count, productName);
        }


        public static string MoreThanOneVentilationEquipmentOptionFound(object options, object productName) {
            Guard.ThrowIf.Argument.IsNull(options, nameof(options));
            Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));


            string resourceFormat = ResourceManager.GetString("MoreThanOneVentilationEquipmentOptionFound", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string MoreThanOneVentilationEquipmentOptionFound is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"options", 0},{"productName", 1}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , options, productName);
        }
        
        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym Wykryto wicej rodzin option_layout_set dla produktu ProductName. .
        /// </summary>
        public static string MoreThanOneStaticGraphicFamilyFound(object productName) {
            Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));


            string resourceFormat = ResourceManager.GetString("MoreThanOneStaticGraphicFamilyFound", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string MoreThanOneStaticGraphicFamilyFound is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"productName", 0}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , productName);
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany cig podobny do
        ///   Zaznacz produkt w drzewie projektu.
        /// </summary>
        public static string SelectProductInProjectTree {
            get {
                string resourceFormat = ResourceManager.GetString("SelectProductInProjectTree", resourceCulture);
                if (resourceFormat is null)
                    throw new NullReferenceException("Resource string SelectProductInProjectTree is null");
            
                return resourceFormat;

            }
        }

        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym Layout layout_name znaleziony na licie layouts pasuje do produktu product_instance_name z szablonu template_name i widoku view_name..
        /// </summary>
        public static string MultipleLayoutMatch(object layoutName, object layouts, object productInstanceName, object templateName, object viewName) {
            Guard.ThrowIf.Argument.IsNull(layoutName, nameof(layoutName));
            Guard.ThrowIf.Argument.IsNull(layouts, nameof(layouts));
            Guard.ThrowIf.Argument.IsNull(productInstanceName, nameof(productInstanceName));
            Guard.ThrowIf.Argument.IsNull(templateName, nameof(templateName));
            Guard.ThrowIf.Argument.IsNull(viewName, nameof(viewName));


            string resourceFormat = ResourceManager.GetString("MultipleLayoutMatch", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string MultipleLayoutMatch is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"layoutName", 0},{"layouts", 1},{"productInstanceName", 2},{"templateName", 3},{"viewName", 4}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , layoutName, layouts, productInstanceName, templateName, viewName);
        }

        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym Wykryto wicej ni jedn instancj szablonu lidera dla szablonw template_names. .
        /// </summary>
        public static string LeaderTemplatesWithMultipleLeaderInstancesDetected(object templateNames) {
            Guard.ThrowIf.Argument.IsNull(templateNames, nameof(templateNames));


            string resourceFormat = ResourceManager.GetString("LeaderTemplatesWithMultipleLeaderInstancesDetected", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string LeaderTemplatesWithMultipleLeaderInstancesDetected is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"templateNames", 0}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , templateNames);
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany cig podobny do
        ///   Suma kontrolna produktu nie pasuje do oczekiwanej dla opcji {0}.&lt;br /&gt;Wykonaj polecenie Uaktualnij wszystko!
        ///    #CB.NotificationColor: UpdateCommandColor.
        /// </summary>
        public static string UpdateAll {
            get {
                string resourceFormat = ResourceManager.GetString("UpdateAll", resourceCulture);
                if (resourceFormat is null)
                    throw new NullReferenceException("Resource string UpdateAll is null");
            
                return resourceFormat;

            }
        }


        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym Wykryto odwoanie cykliczne od widoku target_view_name do widoku cyclic_source_view_name.&lt;br /&gt; Napraw szablon..
        /// </summary>
        public static string ViewClipReferenceCycleDetected(object targetViewName, object cyclicSourceViewName) {
            Guard.ThrowIf.Argument.IsNull(targetViewName, nameof(targetViewName));
            Guard.ThrowIf.Argument.IsNull(cyclicSourceViewName, nameof(cyclicSourceViewName));


            string resourceFormat = ResourceManager.GetString("ViewClipReferenceCycleDetected", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string ViewClipReferenceCycleDetected is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"targetViewName", 0},{"cyclicSourceViewName", 1}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , targetViewName, cyclicSourceViewName);
        }

        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym Zestaw dokumentacji setName nie moe jednoczenie zawiera arkuszy i innych dokumentw. .
        /// </summary>
        public static string DocumentationSetContainsMainSetSheetsAndDocuments(object setName) {
            Guard.ThrowIf.Argument.IsNull(setName, nameof(setName));


            string resourceFormat = ResourceManager.GetString("DocumentationSetContainsMainSetSheetsAndDocuments", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string DocumentationSetContainsMainSetSheetsAndDocuments is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"setName", 0}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , setName);
        }


        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym Na arkuszu oglnym sheetName..
        /// </summary>
        public static string OnGenericSheet(object sheetName) {
            Guard.ThrowIf.Argument.IsNull(sheetName, nameof(sheetName));


            string resourceFormat = ResourceManager.GetString("OnGenericSheet", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string OnGenericSheet is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"sheetName", 0}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , sheetName);
        }


        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym Na arkuszu gwnego zestawu sheetName..
        /// </summary>
        public static string OnMainSetSheet(object sheetName) {
            Guard.ThrowIf.Argument.IsNull(sheetName, nameof(sheetName));


            string resourceFormat = ResourceManager.GetString("OnMainSetSheet", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string OnMainSetSheet is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"sheetName", 0}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , sheetName);
        }


        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym W dokumencie gwnego zestawu documentName..
        /// </summary>
        public static string InMainSetDocument(object documentName) {
            Guard.ThrowIf.Argument.IsNull(documentName, nameof(documentName));


            string resourceFormat = ResourceManager.GetString("InMainSetDocument", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string InMainSetDocument is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"documentName", 0}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , documentName);
        }


        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym W zacznym dokumencie documentName..
        /// </summary>
        public static string InAttachedDocument(object documentName) {
            Guard.ThrowIf.Argument.IsNull(documentName, nameof(documentName));


            string resourceFormat = ResourceManager.GetString("InAttachedDocument", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string InAttachedDocument is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"documentName", 0}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , documentName);
        }


        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym Kilka piecztek place nie jest dozwolone.&lt;br /&gt;Ustaw uprawnienia Nie rozstrzygnito,&lt;br /&gt;ktra pieczka ma by wypeniona..
        /// </summary>
        public static string SeveralStampsNotAllowed(object place) {
            Guard.ThrowIf.Argument.IsNull(place, nameof(place));


            string resourceFormat = ResourceManager.GetString("SeveralStampsNotAllowed", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string SeveralStampsNotAllowed is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"place", 0}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , place);
        }


        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym Technologa obrbki mog wypenia tylko pierwsz certyfikat.&lt;br /&gt;Ustaw uprawnienia..
        /// </summary>
        public static string ContinuationStampNotAllowed(object place) {
            Guard.ThrowIf.Argument.IsNull(place, nameof(place));


            string resourceFormat = ResourceManager.GetString("ContinuationStampNotAllowed", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string ContinuationStampNotAllowed is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"place", 0}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , place);
        }


        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym Tytu place nie mona edytowa.&lt;br /&gt;Ustaw uprawnienia..
        /// </summary>
        public static string TitleNotAllowed(object place) {
            Guard.ThrowIf.Argument.IsNull(place, nameof(place));


            string resourceFormat = ResourceManager.GetString("TitleNotAllowed", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string TitleNotAllowed is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"place", 0}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , place);
        }


        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym Kilka certyfikatw place nie jest dozwolone.&lt;br /&gt;Ustaw uprawnienia Nie wiadomo, ktry certyfikat wypeni..
        /// </summary>
        public static string SeveralMainStampsNotAllowed(object place) {
            Guard.ThrowIf.Argument.IsNull(place, nameof(place));


            string resourceFormat = ResourceManager.GetString("SeveralMainStampsNotAllowed", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string SeveralMainStampsNotAllowed is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"place", 0}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , place);
        }


        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym Klient wyboru nie moe wypeni certyfikatu suplementarnego, jeli nie wypeni certyfikatu wiodcego.&lt;br /&gt;Ustaw uprawnienia..
        /// </summary>
        public static string ContinuationStampWithoutMainStampNotAllowed(object place) {
            Guard.ThrowIf.Argument.IsNull(place, nameof(place));


            string resourceFormat = ResourceManager.GetString("ContinuationStampWithoutMainStampNotAllowed", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string ContinuationStampWithoutMainStampNotAllowed is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"place", 0}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , place);
        }


        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym Kilka tytuw place nie jest dozwolone.&lt;br /&gt;Ustaw uprawnienia Nie wiadomo, ktry tytu wypeni..
        /// </summary>
        public static string SeveralTitlesNotAllowed(object place) {
            Guard.ThrowIf.Argument.IsNull(place, nameof(place));


            string resourceFormat = ResourceManager.GetString("SeveralTitlesNotAllowed", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string SeveralTitlesNotAllowed is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"place", 0}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , place);
        }


        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym Kilka tabel jednej piecztki place nie jest dozwolone.&lt;br /&gt;Ustaw uprawnienia Nie wiadomo, ktra tabela ma by wypeniona..
        /// </summary>
        public static string SeveralTablesInOneStampNotAllowed(object place) {
            Guard.ThrowIf.Argument.IsNull(place, nameof(place));


            string resourceFormat = ResourceManager.GetString("SeveralTablesInOneStampNotAllowed", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string SeveralTablesInOneStampNotAllowed is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"place", 0}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , place);
        }


        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym Tabela place w tytule nie jest dozwolona.&lt;br /&gt;Ustaw uprawnienia..
        /// </summary>
        public static string TableInTitleStampNotAllowed(object place) {
            Guard.ThrowIf.Argument.IsNull(place, nameof(place));


            string resourceFormat = ResourceManager.GetString("TableInTitleStampNotAllowed", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string TableInTitleStampNotAllowed is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"place", 0}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , place);
        }


        /// <summary>
        ///   Zwraca cigy sformatowany w cigu bazowym Nie mona zapisa zawartoci, poniewa jest zbyt wiele pozycji na licie wewntrz place. Usu niepotrzebne zawartoci i sprbuj ponownie.&lt;br /&gt;Ustaw uprawnienia..
        /// </summary>
        public static string TableOverflowsStamp(object place) {
            Guard.ThrowIf.Argument.IsNull(place, nameof(place));


            string resourceFormat = ResourceManager.GetString("TableOverflowsStamp", resourceCulture);
            if (resourceFormat is null)
                throw new NullReferenceException("Resource string TableOverflowsStamp is null");
            
            var placeholders = new System.Collections.Generic.Dictionary<string, int>
            {
            {"place", 0}};

            return string.Format(
                Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, placeholders)
                , place);
        }
    }
}
