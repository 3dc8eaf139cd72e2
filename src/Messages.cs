/*
 * Gives each screen text in four languages through read-only properties. Each property passes its
 * French, English, Spanish and Arabic versions, in that order, to T, which returns the one for the
 * UI culture of the calling thread. Nothing is cached: the culture is read on every access, so a
 * text read after App sets CurrentUICulture, or after the language changes, comes in the new
 * language. Only the two-letter language name counts, so regional cultures such as en-GB or es-MX
 * get the English or Spanish text. Any other language falls back to French.
 */
using System.Threading;

namespace DalleLin
{
    /// <summary>
    /// The texts of the screens, in the language of the current UI culture: French (the default),
    /// English, Spanish or Arabic.
    /// </summary>
    public static class Messages
    {
        // Picks the text of the current UI language
        private static string T(string fr, string en, string es, string ar)
        {
            // The lower-cased two-letter name of "fr-CA" is "fr", which reaches the default
            // branch. The invariant culture gives "iv", which also gets French.
            switch (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower())
            {
                case "en": return en;
                case "es": return es;
                // Arabic is also the language for which MainWindow lays itself out right to left.
                case "ar": return ar;
                default: return fr;
            }
        }

        public static string ACTIVER_MODE => T("Configuration terminée : démarrer en mode visiteur", "Configuration finished: start in visitor mode", "Configuración terminada: iniciar en modo visitante", "انتهى الإعداد: التشغيل في وضع الزائر");
        /// <summary>
        /// This label and the two other "after" labels describe the AccueilDelai, ElementsDelai and
        /// PresentationDelai settings, which MainWindow counts in seconds.
        /// </summary>
        public static string AFFICHER_ACCUEIL_APRES => T("Afficher l'accueil après", "Show the home screen after", "Mostrar la pantalla de inicio después de", "عرض الشاشة الرئيسية بعد");
        public static string AFFICHER_CLAVIER => T("Afficher le clavier virtuel", "Show the on-screen keyboard", "Mostrar el teclado virtual", "عرض لوحة المفاتيح الافتراضية");
        public static string AFFICHER_ELEMENTS_APRES => T("Afficher les éléments après", "Show the elements after", "Mostrar los elementos después de", "عرض العناصر بعد");
        public static string AJOUTER_AUDIO => T("Ajouter un son", "Add a sound", "Añadir un sonido", "إضافة صوت");
        public static string AJOUTER_CATEGORIE => T("Ajouter une catégorie", "Add a category", "Añadir una categoría", "إضافة فئة");
        public static string AJOUTER_ELEMENT => T("Ajouter un élément", "Add an element", "Añadir un elemento", "إضافة عنصر");
        public static string AJOUTER_FORMULAIRE => T("Ajouter un formulaire", "Add a form", "Añadir un formulario", "إضافة استمارة");
        public static string AJOUTER_PAGE => T("Ajouter une page", "Add a page", "Añadir una página", "إضافة صفحة");
        public static string AJOUTER_VIDEO => T("Ajouter une vidéo", "Add a video", "Añadir un vídeo", "إضافة فيديو");
        public static string ANNULER => T("Annuler", "Cancel", "Cancelar", "إلغاء");
        /// <summary>
        /// Worded as a yes or no question about an empty categories folder.
        /// </summary>
        public static string AUCUN_CATEGORIES => T("Ce dossier ne contient aucune catégorie. L'utiliser et redémarrer ?", "This folder holds no category. Use it and restart?", "Esta carpeta no contiene ninguna categoría. ¿Usarla y reiniciar?", "لا يحتوي هذا المجلد على أي فئة. هل تريد استخدامه وإعادة التشغيل؟");
        public static string AUCUN_FORMULAIRE => T("Aucun formulaire", "No form", "Ningún formulario", "بدون استمارة");
        public static string CATEGORIES => T("Catégories", "Categories", "Categorías", "الفئات");
        public static string CHERCHER_CATEGORIES => T("Dossier des catégories", "Categories folder", "Carpeta de las categorías", "مجلد الفئات");
        public static string CHOISIR => T("Choisir", "Choose", "Elegir", "اختيار");
        public static string CHOISISSEZ_THEME => T("Choisissez un thème :", "Choose a theme:", "Elija un tema:", "اختر سمة:");
        public static string DEMARRER_PRESENTATION_APRES => T("Démarrer la présentation après", "Start the presentation after", "Iniciar la presentación después de", "بدء العرض بعد");
        public static string DESCENDRE => T("Descendre", "Move down", "Bajar", "إلى الأسفل");
        public static string DESCRIPTION => T("Description", "Description", "Descripción", "الوصف");
        public static string ELEMENTS => T("Éléments", "Elements", "Elementos", "العناصر");
        public static string ENREGISTRER => T("Enregistrer", "Save", "Guardar", "حفظ");
        public static string ENVOYER => T("Envoyer", "Send", "Enviar", "إرسال");
        public static string ERREUR => T("Erreur", "Error", "Error", "خطأ");
        /// <summary>
        /// The spaces before titles and before categories describe EspaceDevant1 and EspaceDevant2;
        /// MainWindow uses EspaceDevant1 as the left margin of each element button.
        /// </summary>
        public static string ESPACE_DEVANT1 => T("Espace devant les titres", "Space before the titles", "Espacio delante de los títulos", "مسافة قبل العناوين");
        public static string ESPACE_DEVANT2 => T("Espace devant les catégories", "Space before the categories", "Espacio delante de las categorías", "مسافة قبل الفئات");
        public static string EXCLAMATION => T("Attention", "Warning", "Atención", "تنبيه");
        public static string FERMER => T("Fermer", "Close", "Cerrar", "إغلاق");
        public static string FERMER_ELEMENTS_PAR_TOUCHER => T("Fermer les éléments d'un toucher", "Close the elements with a touch", "Cerrar los elementos con un toque", "إغلاق العناصر بلمسة");
        /// <summary>
        /// The three player texts describe the three Lecteur values Afficher, Cacher and Jouer, and
        /// FONCTIONNEMENT_LECTEUR is their heading.
        /// </summary>
        public static string FONCTIONNEMENT_AFFICHER => T("Afficher le lecteur", "Show the player", "Mostrar el reproductor", "عرض المشغل");
        public static string FONCTIONNEMENT_CACHER => T("Cacher le lecteur", "Hide the player", "Ocultar el reproductor", "إخفاء المشغل");
        public static string FONCTIONNEMENT_JOUER => T("Jouer aussitôt", "Play at once", "Reproducir enseguida", "التشغيل فورا");
        public static string FONCTIONNEMENT_LECTEUR => T("Lecteur audio et vidéo :", "Audio and video player:", "Reproductor de audio y vídeo:", "مشغل الصوت والفيديو:");
        /// <summary>
        /// {0} and {1} are composite-format placeholders for string.Format. All four languages keep
        /// the same order: the missing font first, then its replacement.
        /// </summary>
        public static string FONTE_INTROUVABLE => T("La police {0} est introuvable. La remplacer par {1} ?", "The font {0} is not installed. Replace it with {1}?", "La fuente {0} no está instalada. ¿Sustituirla por {1}?", "الخط {0} غير مثبت. هل تريد استبداله بـ {1}؟");
        public static string GENERAL => T("Général", "General", "General", "عام");
        public static string IMAGE => T("Image", "Picture", "Imagen", "الصورة");
        public static string IMAGE_APRES_TITRE => T("Image après le titre", "Picture after the title", "Imagen después del título", "الصورة بعد العنوان");
        /// <summary>
        /// The three picture texts describe the AfficherPage values Fill, None and Uniform, which
        /// MainWindow turns into the same-named Stretch.
        /// </summary>
        public static string IMAGE_FILL => T("Remplir l'écran", "Fill the screen", "Llenar la pantalla", "ملء الشاشة");
        public static string IMAGE_NONE => T("Taille réelle", "Actual size", "Tamaño real", "الحجم الحقيقي");
        public static string IMAGE_UNIFORM => T("Ajuster à l'écran", "Fit the screen", "Ajustar a la pantalla", "ملاءمة الشاشة");
        public static string IMAGE_UTILISEE => T("Cette image est utilisée par un autre programme.", "This picture is in use by another program.", "Esta imagen la usa otro programa.", "هذه الصورة مستخدمة من قبل برنامج آخر.");
        public static string IMPORTER_THEME => T("Importer un thème", "Import a theme", "Importar un tema", "استيراد سمة");
        /// <summary>
        /// {0} takes the kind of thing to add. The folder layout it describes, &lt;Nom&gt;_elements
        /// beside &lt;Nom&gt; in the categories folder, is the one App and MainWindow look for with
        /// the "*_elements" search.
        /// </summary>
        public static string INFO_AJOUTER => T("Pour ajouter des {0}, créez dans le dossier des catégories un dossier <Nom>_elements pour les fichiers des éléments et un dossier <Nom> pour les images des pages. Ils seront trouvés à la prochaine ouverture de la configuration.", "To add {0}, create in the categories folder a folder <Name>_elements for the element files and a folder <Name> for the page pictures. They are found the next time the configuration opens.", "Para añadir {0}, cree en la carpeta de las categorías una carpeta <Nombre>_elements para los archivos de los elementos y una carpeta <Nombre> para las imágenes de las páginas. Se encontrarán la próxima vez que se abra la configuración.", "لإضافة {0}، أنشئ في مجلد الفئات مجلدا <الاسم>_elements لملفات العناصر ومجلدا <الاسم> لصور الصفحات. سيتم العثور عليهما عند فتح الإعداد في المرة القادمة.");
        public static string JOUER_UN_SON => T("Jouer un son", "Play a sound", "Reproducir un sonido", "تشغيل صوت");
        public static string LANGUE => T("Langue :", "Language:", "Idioma:", "اللغة:");
        /// <summary>
        /// Heads the texts for what happens while a category page is shown.
        /// </summary>
        public static string LORSQU_PAGE_CATEGORIE_AFFICHEE => T("Lorsqu'une page de catégorie est affichée :", "When a category page is shown:", "Cuando se muestra una página de categoría:", "عند عرض صفحة من فئة:");
        /// <summary>
        /// Heads the three MONTRER_LUI texts, which describe the Montrer values Element, Page and
        /// Categorie acted on by a touch in Page_Toucher.
        /// </summary>
        public static string LORSQU_VISITEUR_TOUCHE => T("Lorsque le visiteur touche l'écran :", "When the visitor touches the screen:", "Cuando el visitante toca la pantalla:", "عندما يلمس الزائر الشاشة:");
        /// <summary>
        /// Describes CacheImages, which makes ChargerImage read each picture in full at once.
        /// </summary>
        public static string MISE_EN_CACHE => T("Mettre les images en cache", "Cache the pictures", "Guardar las imágenes en caché", "تخزين الصور مؤقتا");
        public static string MODE_VISITEUR_ACTIVE => T("Mode visiteur activé", "Visitor mode on", "Modo visitante activado", "تم تفعيل وضع الزائر");
        public static string MODE_VISITEUR_ATTENTION => T("La configuration ne s'ouvrira plus au démarrage. Continuer ?", "The configuration will no longer open at start. Continue?", "La configuración ya no se abrirá al iniciar. ¿Continuar?", "لن يفتح الإعداد بعد الآن عند بدء التشغيل. هل تريد المتابعة؟");
        public static string MODIFIER => T("Modifier", "Edit", "Modificar", "تعديل");
        public static string MODIFIER_AUDIO => T("Modifier le son", "Edit the sound", "Modificar el sonido", "تعديل الصوت");
        public static string MODIFIER_CATEGORIE => T("Modifier la catégorie", "Edit the category", "Modificar la categoría", "تعديل الفئة");
        public static string MODIFIER_ELEMENT => T("Modifier l'élément", "Edit the element", "Modificar el elemento", "تعديل العنصر");
        public static string MODIFIER_VIDEO => T("Modifier la vidéo", "Edit the video", "Modificar el vídeo", "تعديل الفيديو");
        public static string MONTER => T("Monter", "Move up", "Subir", "إلى الأعلى");
        public static string MONTRER_LUI_CATEGORIE => T("Lui montrer les catégories", "Show the categories", "Mostrarle las categorías", "عرض الفئات");
        public static string MONTRER_LUI_ELEMENT => T("Lui montrer l'élément suivant", "Show the next element", "Mostrarle el elemento siguiente", "عرض العنصر التالي");
        public static string MONTRER_LUI_PAGE => T("Lui montrer la page suivante", "Show the next page", "Mostrarle la página siguiente", "عرض الصفحة التالية");
        public static string NOM => T("Nom", "Name", "Nombre", "الاسم");
        public static string OK => T("OK", "OK", "Aceptar", "موافق");
        public static string PAGES => T("Pages", "Pages", "Páginas", "الصفحات");
        /// <summary>
        /// The text reports a page that already exists.
        /// </summary>
        public static string PAGE_INEXISTANTE => T("Cette page existe déjà.", "This page exists already.", "Esta página ya existe.", "هذه الصفحة موجودة بالفعل.");
        public static string PARAMETRES_ACCUEIL => T("Accueil", "Home screen", "Pantalla de inicio", "الشاشة الرئيسية");
        public static string PARAMETRES_APERCU => T("Aperçu des éléments", "Element window", "Vista de los elementos", "نافذة العنصر");
        public static string PARAMETRES_MENU => T("Menu", "Menu", "Menú", "القائمة");
        public static string REDEMARRER_MINUIT => T("Redémarrer chaque jour", "Restart every day", "Reiniciar cada día", "إعادة التشغيل كل يوم");
        public static string SANS_TITRE => T("Sans titre", "Untitled", "Sin título", "بدون عنوان");
        /// <summary>
        /// Unit shown beside the delay values, which MainWindow reads as whole seconds.
        /// </summary>
        public static string SECONDES => T("secondes", "seconds", "segundos", "ثوان");
        public static string SELECTIONNER_REPERTOIRE => T("Sélectionner le dossier", "Select the folder", "Seleccionar la carpeta", "اختيار المجلد");
        public static string SUPPRIMER => T("Supprimer", "Remove", "Eliminar", "حذف");
        public static string SURS_QUESTION => T("Êtes-vous sûr ?", "Are you sure?", "¿Está seguro?", "هل أنت متأكد؟");
        public static string TEXTE_COTEACOTE => T("Texte à côté des images en hauteur", "Text beside tall pictures", "Texto al lado de las imágenes verticales", "النص بجانب الصور الطولية");
        public static string TITRE => T("Titre", "Title", "Título", "العنوان");
        /// <summary>
        /// The three texts describe the VoirMenu values Titre, Description and Les_Deux in that
        /// order. "(or name)" matches the button caption falling back on Nom when an element has no
        /// title.
        /// </summary>
        public static string TITRE_SIDISPONIBLE1 => T("Titre (ou nom) des éléments", "Title (or name) of the elements", "Título (o nombre) de los elementos", "عنوان (أو اسم) العناصر");
        public static string TITRE_SIDISPONIBLE2 => T("Description des éléments", "Description of the elements", "Descripción de los elementos", "وصف العناصر");
        public static string TITRE_SIDISPONIBLE3 => T("Les deux", "Both", "Los dos", "كلاهما");
        public static string VEUILLEZ_SEL_CATEGORIE => T("Veuillez sélectionner une catégorie.", "Please select a category.", "Seleccione una categoría.", "يرجى اختيار فئة.");
        public static string VEUILLEZ_SEL_ELEMENT => T("Veuillez sélectionner un élément.", "Please select an element.", "Seleccione un elemento.", "يرجى اختيار عنصر.");
        public static string VEUILLEZ_SEL_PAGE => T("Veuillez sélectionner une page.", "Please select a page.", "Seleccione una página.", "يرجى اختيار صفحة.");
        public static string VOIR => T("Voir", "View", "Ver", "عرض");
        public static string VOUS_ALLEZ_PERDRE_MODIFICATIONS => T("Vous allez perdre vos modifications.", "You will lose your changes.", "Perderá sus cambios.", "ستفقد تعديلاتك.");
        public static string VOUS_ALLEZ_PERDRE_THEME => T("Vous allez perdre le thème actuel.", "You will lose the current theme.", "Perderá el tema actual.", "ستفقد السمة الحالية.");
    }
}
