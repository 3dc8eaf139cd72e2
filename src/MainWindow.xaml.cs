/*
 * Shows one page picture of the loaded category full screen and, after a delay, a row of buttons
 * for the elements of that page. Touching the page opens an element, turns the page or shows the
 * home window, as the theme's Montrer says. The static pages and pictos lists hold the category
 * filled by ChargerCategorie, and _page, _element and _presentation index into them. A one-second
 * timer compares the shared "utilisateur_actif" time with the theme delays to bring back the home
 * window or start a presentation. The presentation chains frmElement windows through their Closed
 * event while "presentation_en_cours" stays true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Media;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace DalleLin
{
    /// <summary>
    /// The visitor's full-screen window: one page of the loaded category and its pictos.
    /// </summary>
    public partial class MainWindow : Window
    {
        // The loaded category: its page pictures in order, and its elements (Numero = page number, from 1)
        public static List<BitmapImage> pages = new List<BitmapImage>();
        /// <summary>
        /// PictosDeLaPage matches Numero against _page + 1, so index 0 of pages shows the pictos
        /// numbered 1.
        /// </summary>
        public static List<Picto> pictos = new List<Picto>();
        /// <summary>
        /// Today's date at midnight, taken when the window is built.
        /// </summary>
        public static DateTime date_demarrage;

        private Config config;
        /// <summary>
        /// Created once in Window_Loaded, then shown again rather than rebuilt. It is null before
        /// that, which RechargerConfiguration checks.
        /// </summary>
        private frmAccueil _frmAccueil;
        // Index of the page shown, of its next element opened by a touch, of the next presented element
        private int _page;
        private int _element;
        private int _presentation;
        /// <summary>
        /// Used as a one-shot timer: AfficherPage starts it, and its Tick stops it before building
        /// the buttons.
        /// </summary>
        private DispatcherTimer _timerElements = new DispatcherTimer();
        private DispatcherTimer _timerInactivite = new DispatcherTimer();

        /// <summary>
        /// An element ready to show, with its picture already made. ChargerCategorie sets every
        /// text from the ini, "" when a key is absent.
        /// </summary>
        public class Picto
        {
            public int Numero { get; set; }
            public string Nom { get; set; }
            public string Titre { get; set; }
            public string Description { get; set; }
            public BitmapImage Image { get; set; }
            public string Audio { get; set; } = "";
            public string Video { get; set; } = "";
            // null when the element has no form
            public int? Formulaire { get; set; }
        }

        public MainWindow()
        {
            InitializeComponent();

            date_demarrage = DateTime.Today;

            try
            {
                config = (Config)Application.Current.Properties["config"];
                // An Arabic UI lays out the whole window right to left.
                if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ar")
                {
                    FlowDirection = FlowDirection.RightToLeft;
                }

                _timerElements.Tick += TimerElements_Tick;
                // The idle check runs every second, so a delay takes effect within one second
                // after it has passed.
                _timerInactivite.Interval = TimeSpan.FromSeconds(1);
                _timerInactivite.Tick += TimerInactivite_Tick;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "MainWindow : 01", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Fills pages and pictos from &lt;categorie&gt;.ini [Menus] and &lt;categorie&gt;_elements.ini, read as
        /// PageConfCategories reads them. Its Fermer button calls it too.
        /// </summary>
        public static void ChargerCategorie(string categorie)
        {
            Config config = (Config)Application.Current.Properties["config"];
            string DalleLin = config.Configuration.CheminCategories;

            // Rafraîchir les pages de l'interface frmVisiteur
            MainWindow.pages.Clear();
            // The .ini values of [Menus] are page picture paths keyed by page number.
            IniFile iniFilePages = new IniFile(Path.Combine(DalleLin, categorie + ".ini"));
            ICollection clesPages = iniFilePages.GetSection("Menus");
            // return a copy of the keys
            string[] keysPages = new string[clesPages.Count];
            // The keys are copied into an array so they can be converted and sorted as numbers.
            clesPages.CopyTo(keysPages, 0);

            // Trier les clés compte tenu qu'elles peuvent être de type alphanumérique
            int[] tableauEntiersPages = Array.ConvertAll(keysPages, delegate (string z) { return int.Parse(z); });
            // Sorting as numbers puts 10 after 9, where a text sort would put "10" before "9". A
            // non-numeric key makes int.Parse throw, leaving pages empty and pictos still holding
            // the previous category.
            Array.Sort(tableauEntiersPages);
            string valeurPages;
            foreach (int key in tableauEntiersPages)
            {
                valeurPages = iniFilePages.GetValue("Menus", key.ToString());
                // Each value is relative to the categories folder; Path.Combine keeps a rooted
                // value as it is.
                valeurPages = Path.Combine(DalleLin, valeurPages);

                MainWindow.pages.Add(ChargerImage(valeurPages));
            }

            // Rafraîchir les pictos de l'interface frmVisiteur
            MainWindow.pictos.Clear();
            IniFile iniFileElements = new IniFile(Path.Combine(DalleLin, categorie + "_elements.ini"));

            // These sections are sorted as text, so a name ending in 10 comes before one ending in
            // 2. This order is the order of the buttons on a page and of the presentation.
            foreach (var section in iniFileElements.GetSections().Keys.Cast<string>().OrderBy(x => x))
            {
                int i;
                string strChiffre = "";

                // Takes the text from the last space on, the space included. A section name
                // without a space makes LastIndexOf return -1, and Substring throws.
                string numeroPage = section.Substring(section.LastIndexOf(" "));
                // Keeps only the digit characters: " 3" gives "3", and " p2a5" gives "25".
                for (int j = 0; j < numeroPage.Length; j++)
                {
                    if (int.TryParse(numeroPage[j].ToString(), out i))
                    {
                        strChiffre += i.ToString();
                    }
                }
                // With no digits, strChiffre stays empty, TryParse fails and i becomes 0. No page
                // matches 0, but the presentation still includes the picto.
                int.TryParse(strChiffre, out i);

                MainWindow.Picto picto = new MainWindow.Picto();
                picto.Numero = i;
                picto.Nom = iniFileElements.GetValue(section, "Nom");
                string image = iniFileElements.GetValue(section, "Image");
                image = Path.Combine(DalleLin, image);
                // A missing file, or an empty Image value that combines to the folder itself,
                // gives the placeholder picture.
                picto.Image = ChargerImage(image);
                picto.Titre = iniFileElements.GetValue(section, "Titre");
                picto.Description = iniFileElements.GetValue(section, "Description");
                picto.Audio = iniFileElements.GetValue(section, "Audio");
                picto.Video = iniFileElements.GetValue(section, "Video");
                // 0 (none, missing or not a number) gives no form
                int.TryParse(iniFileElements.GetValue(section, "Formulaire"), out int formulaire);
                picto.Formulaire = (formulaire == 0) ? (int?)null : formulaire;
                MainWindow.pictos.Add(picto);
            }
        }

        /// <summary>
        /// The picture of a file, decoded at once when CacheImages; the placeholder when the file is missing.
        /// </summary>
        internal static BitmapImage ChargerImage(string chemin)
        {
            Config config = (Config)Application.Current.Properties["config"];

            BitmapImage bi = new BitmapImage();
            bi.BeginInit();
            if (config.Configuration.CacheImages)
            {
                // OnLoad reads the whole file during EndInit, so the file is not held afterwards.
                // Otherwise the picture is decoded on first use.
                bi.CacheOption = BitmapCacheOption.OnLoad;
            }
            // A plain path becomes a file URI; the fallback is a resource built into the program.
            bi.UriSource = new Uri(File.Exists(chemin) ? chemin : @"pack://application:,,,/Images/pixabay-pizza-2068272_640.jpg");
            bi.EndInit();
            return bi;
        }

        /// <summary>
        /// Shows the page at that index (the first one when out of range); its pictos come ElementsDelai
        /// seconds later.
        /// </summary>
        public void AfficherPage(int numero)
        {
            // Only the upper bound is checked: 5 with 3 pages gives 0, and with no pages _page is
            // 0.
            _page = (numero < pages.Count) ? numero : 0;
            // The touch rotation starts again from the page's first element.
            _element = 0;

            // The old buttons go at once; the new ones wait for the timer.
            panelPictos.Children.Clear();
            imagePage.Source = (pages.Count > 0) ? pages[_page] : null;
            // The AfficherPage names None, Fill and Uniform are Stretch member names, so
            // Enum.Parse maps them directly.
            imagePage.Stretch = (Stretch)Enum.Parse(typeof(Stretch), config.Configuration.AfficherPage.ToString());

            // Stopping before starting restarts the countdown, so quick page turns only build the
            // buttons of the last page shown.
            _timerElements.Stop();
            _timerElements.Interval = TimeSpan.FromSeconds(config.Configuration.ElementsDelai);
            _timerElements.Start();
        }

        private List<Picto> PictosDeLaPage()
        {
            return pictos.Where(p => p.Numero == _page + 1).ToList();
        }

        private void JouerSon(string nom, string defaut)
        {
            if (config.Configuration.JouerUnSon)
            {
                // The custom sound of AppData\DalleLin, else the default one of the program
                string son = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DalleLin", nom);
                // Uses the custom file when present, otherwise the default name.
                SoundPlayer simpleSound = new SoundPlayer(File.Exists(son) ? son : defaut);
                simpleSound.Play();
                simpleSound.Dispose();
            }
        }

        private void OuvrirElement(Picto picto)
        {
            JouerSon("Son2.wav", "flash05.wav");

            frmElement frmElement = new frmElement(picto);
            frmElement.Owner = this;
            frmElement.Show();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The first category folder is loaded at start: "Pizzas_elements" gives "Pizzas"
                string dossier = config.Configuration.CheminCategories;
                // With no *_elements folder nothing is loaded, and AfficherPage(0) shows no
                // picture and no buttons.
                string premier = Directory.Exists(dossier) ? Directory.GetDirectories(dossier, "*_elements").FirstOrDefault() : null;
                if (premier != null)
                {
                    string categorie = new DirectoryInfo(premier).Name;
                    ChargerCategorie(categorie.Substring(0, categorie.Length - 9));
                }
                AfficherPage(0);

                _frmAccueil = new frmAccueil();
                _frmAccueil.Owner = this;
                _frmAccueil.Show();

                // A configuration window opened at start stays above the home screen
                frmConfiguration frmConfiguration = Application.Current.Windows.OfType<frmConfiguration>().FirstOrDefault();
                if (frmConfiguration != null)
                {
                    frmConfiguration.Activate();
                }

                // The timer starts last, so the idle check never runs before _frmAccueil exists.
                _timerInactivite.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "MainWindow : 02", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void TimerElements_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stopped first, so the buttons are built once per AfficherPage call.
                _timerElements.Stop();

                foreach (Picto picto in PictosDeLaPage())
                {
                    StackPanel sp = new StackPanel();
                    sp.MaxWidth = 300;
                    // Every picture gets the same 100-pixel height, and Uniform keeps its
                    // proportions.
                    sp.Children.Add(new Image() { Source = picto.Image, Height = 100, Stretch = Stretch.Uniform });
                    // The title (the name when there is none), the description, or both
                    if (config.Configuration.TitreSiDisponible != VoirMenu.Description)
                    {
                        sp.Children.Add(new TextBlock()
                        {
                            Text = (picto.Titre != "") ? picto.Titre : picto.Nom,
                            FontFamily = new FontFamily(config.Configuration.Menu.titre_fonte),
                            FontSize = config.Configuration.Menu.titre_taille,
                            TextWrapping = TextWrapping.Wrap
                        });
                    }
                    // Together with the test above: Titre shows only the title, Description only
                    // the description, and Les_Deux both.
                    if (config.Configuration.TitreSiDisponible != VoirMenu.Titre)
                    {
                        sp.Children.Add(new TextBlock()
                        {
                            Text = picto.Description,
                            FontFamily = new FontFamily(config.Configuration.Menu.description_fonte),
                            FontSize = config.Configuration.Menu.description_taille,
                            TextWrapping = TextWrapping.Wrap
                        });
                    }

                    Button bt = new Button();
                    bt.Style = this.FindResource(ToolBar.ButtonStyleKey) as Style;
                    bt.Content = sp;
                    bt.Foreground = Brushes.White;
                    // Half-opaque black (alpha 128 of 255) behind the white captions.
                    bt.Background = new SolidColorBrush(Color.FromArgb(128, 0, 0, 0));
                    // EspaceDevant1 sets the gap before each button; 5 pixels above and below.
                    bt.Margin = new Thickness(config.Configuration.EspaceDevant1, 5, 0, 5);
                    // Each loop pass has its own picto variable, so each button opens its own
                    // element.
                    bt.Click += (ss, ee) =>
                    {
                        try
                        {
                            // A tap counts as activity and restarts the idle countdown.
                            Application.Current.Properties["utilisateur_actif"] = DateTime.Now;
                            OuvrirElement(picto);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "MainWindow : 04", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    };
                    panelPictos.Children.Add(bt);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "MainWindow : 03", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Page_Toucher(object sender, InputEventArgs e)
        {
            try
            {
                // A touch also raises a mouse event, which is skipped so the touch acts once
                if (e is MouseEventArgs souris && souris.StylusDevice != null)
                {
                    return;
                }
                // Every counted touch restarts the idle countdown.
                Application.Current.Properties["utilisateur_actif"] = DateTime.Now;

                switch (config.Configuration.Montrer)
                {
                    case Montrer.Element:
                        // The page's elements in turn
                        List<Picto> liste = PictosDeLaPage();
                        if (liste.Count > 0)
                        {
                            // _element keeps growing and the modulo wraps it. With 3 pictos,
                            // touches 1 to 4 open elements 0, 1, 2, then 0.
                            OuvrirElement(liste[_element % liste.Count]);
                            _element++;
                        }
                        break;
                    case Montrer.Page:
                        // With a single page the touch does nothing, not even a sound.
                        if (pages.Count > 1)
                        {
                            JouerSon("Son1.wav", "page05.wav");
                            // From the last page it wraps to the first: index 2 of 3 pages goes to
                            // 0.
                            AfficherPage((_page + 1) % pages.Count);
                        }
                        break;
                    case Montrer.Categorie:
                        _frmAccueil.Show();
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "MainWindow : 05", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Every second: after AccueilDelai idle seconds the home screen, after PresentationDelai the
        /// presentation (0 = never). Nothing starts while a presentation runs or the configuration is open.
        /// </summary>
        private void TimerInactivite_Tick(object sender, EventArgs e)
        {
            try
            {
                // Neither the home screen nor a presentation starts while a presentation already
                // runs or any frmConfiguration is open.
                if ((bool)Application.Current.Properties["presentation_en_cours"] || Application.Current.Windows.OfType<frmConfiguration>().Any())
                {
                    return;
                }

                double inactif = (DateTime.Now - (DateTime)Application.Current.Properties["utilisateur_actif"]).TotalSeconds;
                // A delay of 0 turns the home screen off, and an already visible one is left
                // alone. With AccueilDelai 60, the check first passes on the tick at 60 idle
                // seconds.
                bool accueil = config.Configuration.AccueilDelai > 0 && inactif >= config.Configuration.AccueilDelai && !_frmAccueil.IsVisible;
                // When a presentation ends and utilisateur_actif was not renewed, the idle time is
                // still past the delay, so the next tick starts it again from the first element.
                bool presentation = config.Configuration.PresentationDelai > 0 && inactif >= config.Configuration.PresentationDelai && pictos.Count > 0;

                if (accueil || presentation)
                {
                    // Element windows left open by the visitor are closed
                    foreach (frmElement frmElement in Application.Current.Windows.OfType<frmElement>().ToList())
                    {
                        frmElement.Close();
                    }
                }
                if (accueil)
                {
                    _frmAccueil.Show();
                }
                if (presentation)
                {
                    // Set before the call, because PresenterSuivant ends at once when the flag is
                    // false.
                    Application.Current.Properties["presentation_en_cours"] = true;
                    _presentation = 0;
                    PresenterSuivant();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "MainWindow : 06", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Shows the next element of the category; each frmElement closes itself during a presentation
        /// and its Closed shows the next one. A touch on it (presentation_en_cours false) or the end of
        /// the list ends the presentation.
        /// </summary>
        private void PresenterSuivant()
        {
            try
            {
                // With 4 pictos, the fifth call finds _presentation at 4, clears the flag and
                // stops.
                if (!(bool)Application.Current.Properties["presentation_en_cours"] || _presentation >= pictos.Count)
                {
                    Application.Current.Properties["presentation_en_cours"] = false;
                    return;
                }

                Picto picto = pictos[_presentation];
                // Advanced before the window opens, so its Closed handler moves on to the next
                // element.
                _presentation++;
                // The page follows the presented element
                if (picto.Numero - 1 != _page && picto.Numero >= 1 && picto.Numero <= pages.Count)
                {
                    AfficherPage(picto.Numero - 1);
                }

                frmElement frmElement = new frmElement(picto);
                frmElement.Owner = this;
                // Each window's Closed calls back here, so the chain runs until the check above
                // stops it.
                frmElement.Closed += (ss, ee) => PresenterSuivant();
                frmElement.Show();
            }
            catch (Exception ex)
            {
                // Clearing the flag on error lets the idle timer start a presentation again.
                Application.Current.Properties["presentation_en_cours"] = false;
                MessageBox.Show(ex.Message, "MainWindow : 07", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Takes the configuration again and shows the current page anew; the home screen is built anew too.
        /// </summary>
        public void RechargerConfiguration()
        {
            try
            {
                config = (Config)Application.Current.Properties["config"];
                // Unlike the constructor, this also sets left to right back when the language is
                // no longer Arabic.
                FlowDirection = (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ar") ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
                // Shows the current page again with the new stretch and ElementsDelai, which
                // rebuilds its buttons after the delay.
                AfficherPage(_page);
                if (_frmAccueil != null)
                {
                    _frmAccueil.RechargerConfiguration();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "MainWindow : 08", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
