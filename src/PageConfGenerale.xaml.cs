/*
 * Shows and edits the general settings of a Config object that the application shares through
 * Application.Current.Properties["config"], then writes them back to it. The constructor copies
 * the settings into the controls, fills the theme and language lists, and checks that the
 * configured fonts are installed. The save button copies the controls back, saves the Config,
 * stores the language in the registry, copies or removes the custom sounds, and writes the
 * visitor-mode state into each category's .ini file. Choosing or importing a theme replaces the
 * Config from a theme XML file but keeps its forms and icons, then asks the MainWindow and
 * frmAccueil windows to reload. Each handler catches its own exceptions and shows them with a
 * numbered "PageConfGenerale : NN" title.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using System.Xml.Serialization;
using Application = System.Windows.Application;
using Color = System.Windows.Media.Color;
using TabControl = System.Windows.Controls.TabControl;
using File = System.IO.File;

namespace DalleLin
{
    public partial class PageConfGenerale : Page
    {
        /// <summary>
        /// The page's working copy of the shared Config. Theme changes replace it with a new
        /// instance and then store that instance back in Application.Current.Properties["config"],
        /// so other windows see the same object.
        /// </summary>
        public Config config;
        /// <summary>
        /// Reused by every prompt; each prompt creates a new MsgBox before it sets OK_ANNULER, the
        /// image, the title and the message.
        /// </summary>
        private MsgBox msgBox;

        /// <summary>
        /// Static, so it is shared by every instance. The constructor overwrites it with the
        /// configured categories folder, and the save handler scans it for "*_elements" subfolders.
        /// Until then it holds C:\DalleLin.
        /// </summary>
        public static string DalleLin = Path.Combine("C:\\", "DalleLin");
        /// <summary>
        /// The host window and tab control. The constructor must set _win before it calls
        /// actualiserLesControles, because that method subscribes to _win.Closing.
        /// </summary>
        private Window _win;
        TabControl _tab;
        /// <summary>
        /// Set by any mouse press on the page and cleared by a successful save. The closing prompt
        /// only appears while it is true.
        /// </summary>
        private bool configurationModifiee = false;
        /// <summary>
        /// Set once actualiserLesControles has subscribed the closing prompt to _win.Closing.
        /// </summary>
        private bool fermetureAbonnee = false;
        /// <summary>
        /// Paths of sound files chosen in this session but not yet saved. The empty string means no
        /// new choice, and File.Exists returns false for it, so the save and play handlers skip it.
        /// </summary>
        private string _nouveauSon1 = "";
        private string _nouveauSon2 = "";

        /// <summary>
        /// Item type for the language list. Code and Nom are properties rather than fields because
        /// DisplayMemberPath and SelectedValuePath resolve through WPF binding, which reads only
        /// properties.
        /// </summary>
        private struct Langue
        {
            public string Code { get; set; }
            public string Nom { get; set; }
        }

        /// <summary>
        /// The order of steps matters. The labels and the closing prompt come first, then the
        /// config values go into the controls, then the lists are filled. Any exception leaves the
        /// rest of the page unfilled and shows error 01.
        /// </summary>
        public PageConfGenerale(Window win, TabControl tab)
        {
            InitializeComponent();
            try
            {
                // Throws if "Langue" was never put in the application properties, which sends the
                // constructor straight to error 01.
                string langue = Application.Current.Properties["Langue"].ToString();
                // ArabicCheckBox mirrors the current language. choisirLaMeilleurFonte reads it to
                // pick the font set.
                ArabicCheckBox.IsChecked = langue == "ar";
                _win = win;
                _tab = tab;
                // Called before config is read; it only sets label text and the closing prompt, so
                // it does not need config.
                actualiserLesControles();
                config = (Config)Application.Current.Properties["config"];
                // Later scans of category folders in the save handler use this value, not whatever
                // is typed into CheminCategories afterwards.
                PageConfGenerale.DalleLin = this.config.Configuration.CheminCategories;
                this.fermerApercu.IsChecked = this.config.Configuration.FermerApercuParClique;
                this.miseEnCache.IsChecked = this.config.Configuration.CacheImages;
                this.afficherClavier.IsChecked = this.config.Configuration.AfficherClavier;
                this.redemarrerMinuit.IsChecked = this.config.Configuration.RedemarrerMinuit;
                this.CheminCategories.Text = this.config.Configuration.CheminCategories;
                this.AccueilSecondes.Value = this.config.Configuration.AccueilDelai;
                this.ElementsSecondes.Value = this.config.Configuration.ElementsDelai;
                this.PresentationSecondes.Value = this.config.Configuration.PresentationDelai;
                // A presentation delay of 0 is the stored form of "do not start the presentation".
                // The Unchecked handler of this box writes 0 back for the same reason.
                if (this.config.Configuration.PresentationDelai == 0)
                {
                    this.CheckBoxDemarrerPresentationApres.IsChecked = false;
                }
                else
                {
                    this.CheckBoxDemarrerPresentationApres.IsChecked = true;
                }
                // Enum values with no matching case leave every radio button in the group as the
                // XAML set it. The save handler then keeps the old value, because its if/else
                // chain only assigns when a button is checked.
                switch (this.config.Configuration.Montrer)
                {
                    case Montrer.Element:
                        this.RadioCliqueElement.IsChecked = true;
                        break;
                    case Montrer.Page:
                        this.RadioCliquePage.IsChecked = true;
                        break;
                    case Montrer.Categorie:
                        this.RadioCliqueCategorie.IsChecked = true;
                        break;
                }
                switch (this.config.Configuration.AfficherPage)
                {
                    case AfficherPage.None:
                        this.RadioAfficherPageNone.IsChecked = true;
                        break;
                    case AfficherPage.Fill:
                        this.RadioAfficherPageFill.IsChecked = true;
                        break;
                    case AfficherPage.Uniform:
                        this.RadioAfficherPageUniform.IsChecked = true;
                        break;
                }
                switch (this.config.Configuration.TitreSiDisponible)
                {
                    case VoirMenu.Titre:
                        this.RadioTitreSiDisponible1.IsChecked = true;
                        break;
                    case VoirMenu.Description:
                        this.RadioTitreSiDisponible2.IsChecked = true;
                        break;
                    case VoirMenu.Les_Deux:
                        this.RadioTitreSiDisponible3.IsChecked = true;
                        break;
                }
                switch (this.config.Configuration.Lecteur)
                {
                    case Lecteur.Afficher:
                        this.RadioLecteurAfficher.IsChecked = true;
                        break;
                    case Lecteur.Cacher:
                        this.RadioLecteurCacher.IsChecked = true;
                        break;
                    case Lecteur.Jouer:
                        this.RadioLecteurJouer.IsChecked = true;
                        break;
                }
                // A space of 0 means "no space". So each space checkbox is shown and checked only
                // for a positive value. With EspaceDevant1 = 12, box 1 becomes visible and
                // checked; with 0 it keeps its XAML state.
                this.UpDownEspaceDevant1.Value = this.config.Configuration.EspaceDevant1;
                this.UpDownEspaceDevant2.Value = this.config.Configuration.EspaceDevant2;
                if (this.UpDownEspaceDevant1.Value > 0)
                    this.CheckBoxEspaceDevant1.Visibility = Visibility.Visible;
                if (this.UpDownEspaceDevant2.Value > 0)
                    this.CheckBoxEspaceDevant2.Visibility = Visibility.Visible;
                if (this.UpDownEspaceDevant1.Value > 0)
                    this.CheckBoxEspaceDevant1.IsChecked = true;
                if (this.UpDownEspaceDevant2.Value > 0)
                    this.CheckBoxEspaceDevant2.IsChecked = true;
                this.CheckBoxImageApresTitre.IsChecked = this.config.Configuration.ImageApresTitre;
                this.CheckBoxTexteCoteACote.IsChecked = this.config.Configuration.TexteCoteACote;
                this.CheckBoxJouerUnSon.IsChecked = this.config.Configuration.JouerUnSon;
                // Imported themes live in AppData\DalleLin as Theme*.xml. If that folder does not
                // exist, this throws. The outer catch then shows error 01, and the theme and
                // language lists are never filled.
                List<string> themes_importes = Directory.EnumerateFiles(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DalleLin"), "Theme*.xml").Select(f => Path.GetFileNameWithoutExtension(f)).ToList();
                // Built-in themes are the *.xml files beside the executable whose names do not
                // contain "DalleLin" (case-sensitive). Formulaires_exemples is removed because it
                // holds sample forms, not a theme.
                List<string> themes = Directory.EnumerateFiles(AppDomain.CurrentDomain.BaseDirectory, "*.xml").Select(f => Path.GetFileNameWithoutExtension(f)).Where(f => f.IndexOf("DalleLin") == -1).ToList();
                themes.Remove("Formulaires_exemples");
                themes.AddRange(themes_importes);
                this.listeThemes.ItemsSource = themes;
                // The selection is set before the handler is attached, so restoring the current
                // theme does not raise the "you will lose the theme" prompt or reload anything. If
                // Nom is not in the list, nothing is selected.
                this.listeThemes.SelectedItem = this.config.Configuration.Nom;
                this.listeThemes.SelectionChanged += ListeThemes_SelectionChanged;
                // Items are added directly rather than through ItemsSource. The four codes double
                // as culture names for CultureInfo and as element names in
                // Formulaires_exemples.xml.
                listeLangues.Items.Clear();
                listeLangues.Items.Add(new Langue { Nom = "Français", Code = "fr" });
                listeLangues.Items.Add(new Langue { Nom = "English", Code = "en" });
                listeLangues.Items.Add(new Langue { Nom = "Español", Code = "es" });
                listeLangues.Items.Add(new Langue { Nom = "العربية", Code = "ar" });
                listeLangues.DisplayMemberPath = "Nom";
                listeLangues.SelectedValuePath = "Code";
                // Set before the SelectionChanged handler is attached, for the same reason as the
                // theme list: showing the current language must not run the language-change work.
                listeLangues.SelectedValue = langue;
                // A language change takes effect at once. It changes the culture and flow
                // direction, replaces the forms with the language's samples, resets and checks the
                // fonts, relabels the page and refreshes the appearance page. Because
                // verifierLesFontes saves the config, the new forms and fonts are written without
                // pressing save. The registry language is only written by the save handler.
                this.listeLangues.SelectionChanged += (ss, ee) =>
                {
                    try
                    {
                        // Both the application property and the UI culture of the current thread
                        // are updated. Code that reads either one then sees the new language.
                        Application.Current.Properties["Langue"] = listeLangues.SelectedValue.ToString();
                        Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(listeLangues.SelectedValue.ToString());

                        // The home window, if open, is hidden rather than closed.
                        frmAccueil frmAccueil = Application.Current.Windows.OfType<frmAccueil>().FirstOrDefault();
                        if (frmAccueil != null)
                        {
                            frmAccueil.Visibility = Visibility.Collapsed;
                        }


                        // Right-to-left is applied to this page and to frmAccueil only for "ar".
                        // Every other code resets them to left-to-right, which
                        // actualiserLesControles alone never does.
                        if (listeLangues.SelectedValue.ToString() == "ar")
                        {
                            this.FlowDirection = FlowDirection.RightToLeft;
                            ArabicCheckBox.IsChecked = true;
                            if (frmAccueil != null)
                            {
                                frmAccueil.FlowDirection = FlowDirection.RightToLeft;
                            }
                        }
                        else
                        {
                            this.FlowDirection = FlowDirection.LeftToRight;
                            ArabicCheckBox.IsChecked = false;
                            if (frmAccueil != null)
                            {
                                frmAccueil.FlowDirection = FlowDirection.LeftToRight;
                            }
                        }

                        // Sample forms are optional. Without this file the current forms stay in
                        // place.
                        string formulaires_exemples = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Formulaires_exemples.xml");
                        if (File.Exists(formulaires_exemples))
                        {
                            Config.Formulaire formulaire_reservation = null;
                            Config.Formulaire formulaire_contact = null;
                            Config.Formulaire formulaire_sondage = null;
                            Config.Formulaire formulaire_achat = null;
                            XmlNode n;
                            // One serializer for Config.Formulaire is reused for the four lookups.
                            // Each XmlNodeReader starts at the matched Formulaire element.
                            XmlSerializer deserializer = new XmlSerializer(typeof(Config.Formulaire));
                            XmlDocument xdoc = new XmlDocument();
                            xdoc.Load(formulaires_exemples);
                            // The path looks under Langues/<code>/Formulaires for the Formulaire
                            // whose TypeFormulaire child equals the given type. For "es" and
                            // Contact it selects
                            // Langues/es/Formulaires/Formulaire[TypeFormulaire='Contact']. A type
                            // with no match leaves its slot null.
                            n = xdoc.SelectSingleNode(@"descendant::Langues/" + listeLangues.SelectedValue.ToString() + "/Formulaires/Formulaire[TypeFormulaire='Reservation']");
                            if (n != null)
                            {
                                formulaire_reservation = deserializer.Deserialize(new XmlNodeReader(n)) as Config.Formulaire;
                            }
                            n = xdoc.SelectSingleNode(@"descendant::Langues/" + listeLangues.SelectedValue.ToString() + "/Formulaires/Formulaire[TypeFormulaire='Contact']");
                            if (n != null)
                            {
                                formulaire_contact = deserializer.Deserialize(new XmlNodeReader(n)) as Config.Formulaire;
                            }
                            n = xdoc.SelectSingleNode(@"descendant::Langues/" + listeLangues.SelectedValue.ToString() + "/Formulaires/Formulaire[TypeFormulaire='Sondage']");
                            if (n != null)
                            {
                                formulaire_sondage = deserializer.Deserialize(new XmlNodeReader(n)) as Config.Formulaire;
                            }
                            n = xdoc.SelectSingleNode(@"descendant::Langues/" + listeLangues.SelectedValue.ToString() + "/Formulaires/Formulaire[TypeFormulaire='Achat']");
                            if (n != null)
                            {
                                formulaire_achat = deserializer.Deserialize(new XmlNodeReader(n)) as Config.Formulaire;
                            }
                            // The array always has four slots in this order: reservation, contact,
                            // survey, purchase. ListeThemes_SelectionChanged copies exactly four
                            // elements from this array.
                            this.config.Configuration.Formulaires = new Config.Formulaire[] { formulaire_reservation, formulaire_contact, formulaire_sondage, formulaire_achat };
                            Application.Current.Properties["config"] = this.config;
                        }


                        // Must follow the ArabicCheckBox update above, since the font set is
                        // picked from that box. verifierLesFontes then checks the new fonts and
                        // saves the config.
                        choisirLaMeilleurFonte();
                        verifierLesFontes();
                        // Rereads every label from Messages after the culture change. Its
                        // closing-prompt subscription is skipped because fermetureAbonnee is
                        // already true.
                        actualiserLesControles();

                        // The configuration window, if open, redraws its appearance from the
                        // updated settings.
                        frmConfiguration frmConfiguration = Application.Current.Windows.OfType<frmConfiguration>().FirstOrDefault();
                        if (frmConfiguration != null)
                        {
                            frmConfiguration.ChargerApparence();
                        }
                        // Shows the save button so the user can persist the language choice to the
                        // registry.
                        this.bouttonEnregistrer.Visibility = Visibility.Visible;
                        this.labelCopyRight.Visibility = Visibility.Collapsed;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "PageConfGenerale : 02", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                };
                // Runs after the lists are filled. It may prompt once per missing font and always
                // saves the config, so opening the page can write the config file.
                verifierLesFontes();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfGenerale : 01", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        ~PageConfGenerale()
        {
        }


        private void LabelCopyRight_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Process.Start(new ProcessStartInfo("https://www.editeur-logiciel.example/") { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfGenerale : 03", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Toggling visitor mode only shows the save button. The mode is applied to the category
        /// .ini files when the save handler runs.
        /// </summary>
        private void CheckboxValiderConfiguration_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.bouttonEnregistrer.Visibility = Visibility.Visible;
                this.labelCopyRight.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfGenerale : 04", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Copies the controls back into config in the same groups the constructor filled, saves
        /// it, and then does the side work. That work is the registry language, the custom sounds
        /// and the visitor-mode .ini flags. The config is saved before the visitor-mode prompt, so
        /// cancelling that prompt only skips the .ini updates.
        /// </summary>
        private void BouttonEnregistrer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // IsChecked.Value throws if a checkbox is in the indeterminate (null) state. That
                // aborts the save at this point and shows error 05.
                this.config.Configuration.FermerApercuParClique = this.fermerApercu.IsChecked.Value;
                this.config.Configuration.CacheImages = this.miseEnCache.IsChecked.Value;
                this.config.Configuration.AfficherClavier = this.afficherClavier.IsChecked.Value;
                this.config.Configuration.RedemarrerMinuit = this.redemarrerMinuit.IsChecked.Value;
                this.config.Configuration.AccueilDelai = this.AccueilSecondes.Value;
                this.config.Configuration.PresentationDelai = this.PresentationSecondes.Value;
                this.config.Configuration.ElementsDelai = this.ElementsSecondes.Value;
                this.config.Configuration.CheminCategories = this.CheminCategories.Text;
                // In each radio group only a checked button assigns a value. With none checked,
                // the existing setting is kept.
                if (this.RadioCliqueElement.IsChecked == true)
                    this.config.Configuration.Montrer = Montrer.Element;
                else if (this.RadioCliquePage.IsChecked == true)
                    this.config.Configuration.Montrer = Montrer.Page;
                else if (this.RadioCliqueCategorie.IsChecked == true)
                    this.config.Configuration.Montrer = Montrer.Categorie;
                if (this.RadioAfficherPageNone.IsChecked == true)
                    this.config.Configuration.AfficherPage = AfficherPage.None;
                else if (this.RadioAfficherPageFill.IsChecked == true)
                    this.config.Configuration.AfficherPage = AfficherPage.Fill;
                else if (this.RadioAfficherPageUniform.IsChecked == true)
                    this.config.Configuration.AfficherPage = AfficherPage.Uniform;
                if (this.RadioTitreSiDisponible1.IsChecked == true)
                    this.config.Configuration.TitreSiDisponible = VoirMenu.Titre;
                else if (this.RadioTitreSiDisponible2.IsChecked == true)
                    this.config.Configuration.TitreSiDisponible = VoirMenu.Description;
                else if (this.RadioTitreSiDisponible3.IsChecked == true)
                    this.config.Configuration.TitreSiDisponible = VoirMenu.Les_Deux;
                if (this.RadioLecteurAfficher.IsChecked == true)
                    this.config.Configuration.Lecteur = Lecteur.Afficher;
                else if (this.RadioLecteurCacher.IsChecked == true)
                    this.config.Configuration.Lecteur = Lecteur.Cacher;
                else if (this.RadioLecteurJouer.IsChecked == true)
                    this.config.Configuration.Lecteur = Lecteur.Jouer;
                this.config.Configuration.EspaceDevant1 = this.UpDownEspaceDevant1.Value;
                this.config.Configuration.EspaceDevant2 = this.UpDownEspaceDevant2.Value;
                this.config.Configuration.ImageApresTitre = this.CheckBoxImageApresTitre.IsChecked.Value;
                this.config.Configuration.TexteCoteACote = this.CheckBoxTexteCoteACote.IsChecked.Value;
                this.config.Configuration.JouerUnSon = this.CheckBoxJouerUnSon.IsChecked.Value;
                this.config.Save();
                // Clearing the flag stops the closing prompt until the next mouse press on the
                // page.
                configurationModifiee = false;
                this.bouttonEnregistrer.Visibility = Visibility.Collapsed;
                this.labelCopyRight.Visibility = Visibility.Visible;
                string langue = this.listeLangues.SelectedValue.ToString();
                // OpenSubKey returns null when HKCU\Software\DalleLin does not exist yet.
                // CreateSubKey then creates it and returns a writable key.
                RegistryKey key = Registry.CurrentUser;
                RegistryKey subKey = key.OpenSubKey(@"Software\DalleLin", true);
                if (subKey == null)
                {
                    subKey = key.CreateSubKey(@"Software\DalleLin");
                }
                subKey.SetValue("Langue", langue);
                subKey.Close();
                key.Close();
                // New sounds are copied into AppData\DalleLin only while sound is enabled. Turning
                // sound off deletes the stored Son1.wav and Son2.wav.
                if (this.CheckBoxJouerUnSon.IsChecked == true)
                {
                    string my_config = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    if (File.Exists(_nouveauSon1))
                    {
                        // The copy keeps the source extension. Son1_Definir_Click only accepts
                        // .wav files, so the result is Son1.wav, the name the play handlers look
                        // for.
                        string extension = Path.GetExtension(_nouveauSon1);
                        // The old file is deleted first, outside the try. A delete failure aborts
                        // the rest of the save with error 05, while a failing copy is ignored.
                        File.Delete(Path.Combine(my_config, "DalleLin", "Son1.wav"));
                        try
                        {
                            File.Copy(_nouveauSon1, Path.Combine(my_config, "DalleLin", "Son1" + extension), true);
                        }
                        catch { }
                    }
                    if (File.Exists(_nouveauSon2))
                    {
                        string extension = Path.GetExtension(_nouveauSon2);
                        File.Delete(Path.Combine(my_config, "DalleLin", "Son2.wav"));
                        try
                        {
                            File.Copy(_nouveauSon2, Path.Combine(my_config, "DalleLin", "Son2" + extension), true);
                        }
                        catch { }
                    }
                }
                else
                {
                    // File.Delete does not throw when the file is already absent, so turning sound
                    // off twice is harmless.
                    string my_config = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    File.Delete(Path.Combine(my_config, "DalleLin", "Son1.wav"));
                    File.Delete(Path.Combine(my_config, "DalleLin", "Son2.wav"));
                }
                SystemSounds.Question.Play();
                msgBox = new MsgBox();
                msgBox.OK_ANNULER = true;
                msgBox.IMAGE_SOURCE = "/Images/pixabay-warning-sign-30915_640.png";
                msgBox.TITRE = Messages.SURS_QUESTION;
                msgBox.MESSAGE = Messages.MODE_VISITEUR_ATTENTION;
                // The warning is only shown when visitor mode is being turned on. Turning it off
                // goes straight to the .ini updates.
                if (this.checkboxValiderConfiguration.IsChecked == true)
                {
                    if (msgBox.ShowDialog() == false)
                        return;
                }
                // Each category is a folder "<name>_elements" with a sibling "<name>.ini" in the
                // categories folder. Only categories with such a folder are updated.
                if (new DirectoryInfo(DalleLin).Exists)
                {
                    foreach (string s in Directory.GetDirectories(DalleLin, "*_elements"))
                    {
                        string nom_categorie = new DirectoryInfo(s).Name;
                        // "_elements" is 9 characters, so it is cut from the end: "Plats_elements"
                        // gives "Plats", and the flag goes into Plats.ini.
                        nom_categorie = nom_categorie.Substring(0, nom_categorie.Length - 9);
                        IniFile ini = new IniFile(Path.Combine(DalleLin, nom_categorie + ".ini"));
                        // Every category gets the same state: "terminée" when visitor mode is
                        // checked, "en cours" otherwise.
                        ini.SetValue("Infos categorie", "Configuration", this.checkboxValiderConfiguration.IsChecked == true ? "terminée" : "en cours");
                        ini.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfGenerale : 05", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Applies the selected theme by copying its XML over AppData\DalleLin\DalleLin.xml and
        /// loading a new Config from that file. The user's forms and icons are carried over into
        /// the new Config. Names starting with "Theme" are imported themes in AppData; any other
        /// name is a built-in XML beside the executable.
        /// </summary>
        private void ListeThemes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                SystemSounds.Question.Play();
                msgBox = new MsgBox();
                msgBox.OK_ANNULER = true;
                msgBox.IMAGE_SOURCE = "/Images/pixabay-question-mark-460864_640.png";
                msgBox.TITRE = Messages.SURS_QUESTION;
                msgBox.MESSAGE = Messages.VOUS_ALLEZ_PERDRE_THEME;
                // Cancelling returns before any file is touched. The list keeps showing the new
                // choice while the old theme stays active.
                if (msgBox.ShowDialog() == false)
                    return;
                // The current forms and icons are copied before the config is replaced, because
                // the theme file brings its own. Array.Copy needs at least 4 forms and 13 icons;
                // shorter arrays throw and show error 06. Only the references are copied, so the
                // same Formulaire and Icone objects move to the new config.
                Config.Formulaire[] formulaires = new Config.Formulaire[4];
                Array.Copy(this.config.Configuration.Formulaires, formulaires, 4);
                Config.Icone[] icones = new Config.Icone[13];
                Array.Copy(this.config.Configuration.Icones, icones, 13);
                // Imported themes also record their file name in Nom. Built-in themes keep
                // whatever Nom their file holds.
                if (this.listeThemes.SelectedValue.ToString().StartsWith("Theme"))
                {
                    string my_config = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    string fichier = this.listeThemes.SelectedValue.ToString() + ".xml";
                    // The active theme is always AppData\DalleLin\DalleLin.xml. The chosen file is
                    // copied over it and then loaded.
                    File.Copy(Path.Combine(my_config, "DalleLin", fichier), Path.Combine(my_config, "DalleLin", "DalleLin.xml"), true);
                    this.config = new Config(Path.Combine(my_config, "DalleLin", "DalleLin.xml"));
                    this.config.Configuration.Nom = this.listeThemes.SelectedValue.ToString();
                }
                else
                {
                    string my_config = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    string fichier = this.listeThemes.SelectedValue.ToString() + ".xml";
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fichier), Path.Combine(my_config, "DalleLin", "DalleLin.xml"), true);
                    this.config = new Config(Path.Combine(my_config, "DalleLin", "DalleLin.xml"));
                    // Only built-in themes get the language-based default fonts.
                    choisirLaMeilleurFonte();
                }
                // Restores the saved forms and icons over those from the theme file, then saves
                // and publishes the new config.
                this.config.Configuration.Formulaires = formulaires;
                this.config.Configuration.Icones = icones;
                this.config.Save();
                Application.Current.Properties["config"] = this.config;
                // Records the chosen theme name under HKCU\Software\DalleLin\Theme.
                RegistryKey key = Registry.CurrentUser;
                RegistryKey subKey = key.OpenSubKey(@"Software\DalleLin", true);
                if (subKey == null)
                {
                    subKey = key.CreateSubKey(@"Software\DalleLin");
                }
                subKey.SetValue("Theme", this.listeThemes.SelectedValue.ToString());
                subKey.Close();
                key.Close();
                // Font checks and their save run before the other windows reload, so they load the
                // checked font names.
                verifierLesFontes();
                MainWindow mv = Application.Current.Windows.OfType<MainWindow>().FirstOrDefault();
                frmAccueil fa = Application.Current.Windows.OfType<frmAccueil>().FirstOrDefault();
                if (mv != null)
                    mv.RechargerConfiguration();
                if (fa != null)
                    fa.RechargerConfiguration();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfGenerale : 06", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Imports an XML theme chosen by the user. It becomes the active DalleLin.xml and also
        /// gets a numbered ThemeNN.xml copy in AppData\DalleLin, and the new config keeps the
        /// current forms and icons. Afterwards the theme list is rebuilt with the new entry
        /// selected.
        /// </summary>
        private void ImporterTheme_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Microsoft.Win32.OpenFileDialog open_f_dlg = new Microsoft.Win32.OpenFileDialog();
                open_f_dlg.Filter = "XML Files(*.XML)|*.XML|All files (*.*)|*.*";
                open_f_dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // Starts the dialog in the folder last used by any file dialog of this page,
                // falling back to Documents.
                if (Application.Current.Properties["dossier_en_cours"] != null && Application.Current.Properties["dossier_en_cours"].ToString() != string.Empty)
                {
                    open_f_dlg.InitialDirectory = Application.Current.Properties["dossier_en_cours"].ToString();
                }
                if (open_f_dlg.ShowDialog() == true && File.Exists(open_f_dlg.FileName))
                {
                    // The folder is remembered before the confirmation, so it is kept even if the
                    // import is then cancelled.
                    Application.Current.Properties["dossier_en_cours"] = Path.GetDirectoryName(open_f_dlg.FileName);
                    SystemSounds.Question.Play();
                    msgBox = new MsgBox();
                    msgBox.OK_ANNULER = true;
                    msgBox.IMAGE_SOURCE = "/Images/pixabay-question-mark-460864_640.png";
                    msgBox.TITRE = Messages.SURS_QUESTION;
                    msgBox.MESSAGE = Messages.VOUS_ALLEZ_PERDRE_THEME;
                    if (msgBox.ShowDialog() == false)
                        return;
                    // Plain references are enough here. The old config object is replaced, not
                    // changed, before these arrays are assigned to the new one.
                    Config.Formulaire[] formulaires = this.config.Configuration.Formulaires;
                    Config.Icone[] icones = this.config.Configuration.Icones;
                    string my_config = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    // Listed before the new copy is written, so its count is the number of themes
                    // already imported.
                    List<string> list_xml = Directory.EnumerateFiles(Path.Combine(my_config, "DalleLin"), "Theme*.xml").ToList();
                    // The file is copied twice. DalleLin.xml becomes the active theme, and the
                    // ThemeNN copy keeps it selectable in the list later.
                    File.Copy(open_f_dlg.FileName, Path.Combine(my_config, "DalleLin", "DalleLin.xml"), true);
                    // The number starts from the count of existing Theme*.xml files taken before
                    // this import, and goes up to the first free name. With Theme01 and Theme02
                    // present, the new name is Theme03; with Theme01 and Theme03 present, it is
                    // Theme04. D2 pads to two digits, and from 100 on the name has three.
                    int numero_theme = list_xml.Count + 1;
                    while (File.Exists(Path.Combine(my_config, "DalleLin", "Theme" + numero_theme.ToString("D2") + ".xml")))
                        numero_theme++;
                    string nom_theme = "Theme" + numero_theme.ToString("D2");
                    File.Copy(open_f_dlg.FileName, Path.Combine(my_config, "DalleLin", nom_theme + ".xml"), true);
                    this.config = new Config(Path.Combine(my_config, "DalleLin", "DalleLin.xml"));
                    this.config.Configuration.Formulaires = formulaires;
                    this.config.Configuration.Icones = icones;
                    this.config.Configuration.Nom = nom_theme;
                    this.config.Save();
                    Application.Current.Properties["config"] = this.config;
                    RegistryKey key = Registry.CurrentUser;
                    RegistryKey subKey = key.OpenSubKey(@"Software\DalleLin", true);
                    if (subKey == null)
                    {
                        subKey = key.CreateSubKey(@"Software\DalleLin");
                    }
                    // Unlike a list selection, the registry gets the literal "Theme" rather than
                    // the ThemeNN name.
                    subKey.SetValue("Theme", "Theme");
                    subKey.Close();
                    key.Close();
                    MainWindow mv = Application.Current.Windows.OfType<MainWindow>().FirstOrDefault();
                    frmAccueil fa = Application.Current.Windows.OfType<frmAccueil>().FirstOrDefault();
                    if (mv != null)
                        mv.RechargerConfiguration();
                    if (fa != null)
                        fa.RechargerConfiguration();
                    verifierLesFontes();
                    // The list is rebuilt with the same rules as the constructor, so the new
                    // ThemeNN entry appears.
                    list_xml.Clear();
                    list_xml = Directory.EnumerateFiles(Path.Combine(my_config, "DalleLin"), "Theme*.xml").Select(f => Path.GetFileNameWithoutExtension(f)).ToList();
                    List<string> themes = Directory.EnumerateFiles(AppDomain.CurrentDomain.BaseDirectory, "*.xml").Select(f => Path.GetFileNameWithoutExtension(f)).Where(f => f.IndexOf("DalleLin") == -1).ToList();
                    themes.Remove("Formulaires_exemples");
                    themes.AddRange(list_xml);
                    // The handler is detached while the list is replaced and the new theme
                    // selected. Otherwise the selection would raise the theme prompt and copy the
                    // file again.
                    this.listeThemes.SelectionChanged -= ListeThemes_SelectionChanged;
                    this.listeThemes.ItemsSource = themes;
                    this.listeThemes.SelectedItem = nom_theme;
                    this.listeThemes.SelectionChanged += ListeThemes_SelectionChanged;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfGenerale : 08", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Any mouse press inside the page counts as a change, even one that changes no setting. It
        /// enables the save button and the closing prompt.
        /// </summary>
        private void Generale_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                configurationModifiee = true;
                this.bouttonEnregistrer.Visibility = Visibility.Visible;
                this.labelCopyRight.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfGenerale : 07", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Sets every label and option text from Messages and switches to right-to-left for an
        /// Arabic UI culture. On its first call only, it also attaches the closing prompt to the
        /// host window. It is called by the constructor and after each language change.
        /// </summary>
        void actualiserLesControles()
        {
            try
            {
                // Only switches to right-to-left. Going back to left-to-right is done by the
                // language handler.
                if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ar")
                    this.FlowDirection = FlowDirection.RightToLeft;
                LabelChoisissezTheme.Content = Messages.CHOISISSEZ_THEME;
                LabelAfficherAccueilApres.Content = Messages.AFFICHER_ACCUEIL_APRES;
                LabelSecondes.Content = Messages.SECONDES;
                LabelAfficherElementsApres.Content = Messages.AFFICHER_ELEMENTS_APRES;
                LabelSecondes2.Content = Messages.SECONDES;
                LabelDemarrerPresentationApres.Content = Messages.DEMARRER_PRESENTATION_APRES;
                LabelSecondes3.Content = Messages.SECONDES;
                LabelFermerApercu.Content = Messages.FERMER_ELEMENTS_PAR_TOUCHER;
                LabelMiseEnCache.Content = Messages.MISE_EN_CACHE;
                LabelAfficherClavier.Content = Messages.AFFICHER_CLAVIER;
                LabelRedemarrerMinuit.Content = Messages.REDEMARRER_MINUIT;
                LabelCheminCategories.Content = Messages.CHERCHER_CATEGORIES + " :";
                LabelRadioClique.Content = Messages.LORSQU_VISITEUR_TOUCHE;
                this.RadioCliqueElement.Content = Messages.MONTRER_LUI_ELEMENT;
                this.RadioCliquePage.Content = Messages.MONTRER_LUI_PAGE;
                this.RadioCliqueCategorie.Content = Messages.MONTRER_LUI_CATEGORIE;
                LabelRadioAfficher.Content = Messages.LORSQU_PAGE_CATEGORIE_AFFICHEE;
                this.RadioAfficherPageNone.Content = Messages.IMAGE_NONE;
                this.RadioAfficherPageFill.Content = Messages.IMAGE_FILL;
                this.RadioAfficherPageUniform.Content = Messages.IMAGE_UNIFORM;
                this.TextActiverMode.Text = Messages.ACTIVER_MODE;
                this.LabelEnregistrer.Content = Messages.ENREGISTRER;
                this.LabelChoisissezLangue.Content = Messages.LANGUE;
                this.LabelParametresMenu.Content = Messages.PARAMETRES_MENU;
                this.RadioTitreSiDisponible1.Content = Messages.TITRE_SIDISPONIBLE1;
                this.RadioTitreSiDisponible2.Content = Messages.TITRE_SIDISPONIBLE2;
                this.RadioTitreSiDisponible3.Content = Messages.TITRE_SIDISPONIBLE3;
                this.CheckBoxEspaceDevant1.Content = Messages.ESPACE_DEVANT1;
                this.LabelParametresAccueil.Content = Messages.PARAMETRES_ACCUEIL;
                this.CheckBoxEspaceDevant2.Content= Messages.ESPACE_DEVANT2;
                this.LabelParametresApercu.Content = Messages.PARAMETRES_APERCU;
                this.CheckBoxImageApresTitre.Content = Messages.IMAGE_APRES_TITRE;
                this.CheckBoxTexteCoteACote.Content = Messages.TEXTE_COTEACOTE;
                this.CheckBoxJouerUnSon.Content = Messages.JOUER_UN_SON;
                this.LabelImporterTheme.Content = Messages.IMPORTER_THEME+" :";
                LabelRadioLecteur.Content = Messages.FONCTIONNEMENT_LECTEUR;
                RadioLecteurAfficher.Content = Messages.FONCTIONNEMENT_AFFICHER;
                RadioLecteurCacher.Content = Messages.FONCTIONNEMENT_CACHER;
                RadioLecteurJouer.Content = Messages.FONCTIONNEMENT_JOUER;
                // The closing prompt is subscribed once; a language change calls this again.
                if (fermetureAbonnee)
                    return;
                fermetureAbonnee = true;
                // Needs _win to be non-null; otherwise the subscription throws and shows error 10.
                _win.Closing += (ss, ee) =>
                {
                    try
                    {
                        SystemSounds.Question.Play();
                        msgBox = new MsgBox();
                        msgBox.OK_ANNULER = true;
                        msgBox.IMAGE_SOURCE = "/Images/pixabay-question-mark-460864_640.png";
                        msgBox.TITRE = Messages.SURS_QUESTION;
                        msgBox.MESSAGE = Messages.VOUS_ALLEZ_PERDRE_MODIFICATIONS;
                        // The MsgBox is built on every close but only shown when there are unsaved
                        // changes.
                        if (configurationModifiee)
                        {
                            if (msgBox.ShowDialog() == false)
                            {
                                ee.Cancel = true;
                                // When the user keeps the window open, the tab selection is
                                // cleared (index -1).
                                _tab.SelectedIndex = -1;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "PageConfGenerale : 11", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                };
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfGenerale : 10", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        
        }

        /// <summary>
        /// Uses a file dialog as a folder picker. Name checks and the existence check are off, and
        /// a placeholder file name is offered, so the user only needs to enter the wanted folder
        /// and confirm. A folder with category subfolders goes into the text box and waits for
        /// save. A folder without them, if confirmed, is saved at once and the application
        /// restarts.
        /// </summary>
        private void SelectionnerDossierButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                openFileDialog.ValidateNames = false;
                openFileDialog.CheckFileExists = false;
                openFileDialog.FileName = Messages.SELECTIONNER_REPERTOIRE;
                openFileDialog.Title = Messages.SELECTIONNER_REPERTOIRE;
                openFileDialog.Filter = "Directory|*.directory";
                if (openFileDialog.ShowDialog() == true)
                {
                    string directoryName = openFileDialog.FileName;
                    // Drops the placeholder file name after the last backslash.
                    // "D:\Kiosque\Sélectionner" becomes "D:\Kiosque".
                    directoryName = directoryName.Substring(0, directoryName.LastIndexOf(@"\"));
                    if (!Directory.Exists(directoryName))
                    {
                        Directory.CreateDirectory(directoryName);
                    }
                    // A folder with no "*_elements" subfolders holds no categories. A newly
                    // created folder always lands here.
                    if (Directory.GetDirectories(directoryName, "*_elements").Length==0)
                    {
                        SystemSounds.Question.Play();
                        msgBox = new MsgBox();
                        msgBox.OK_ANNULER = true;
                        msgBox.IMAGE_SOURCE = "/Images/pixabay-question-mark-460864_640.png";
                        msgBox.TITRE = Messages.CATEGORIES;
                        msgBox.MESSAGE = Messages.AUCUN_CATEGORIES;
                        // When confirmed, the path is saved straight into the config and the
                        // process restarts itself, so the program starts again with the new
                        // categories folder. Cancelling leaves both the config and the text box
                        // unchanged.
                        if (msgBox.ShowDialog() == true)
                        {
                            this.config.Configuration.CheminCategories= directoryName;
                            this.config.Save();
                            Process.Start(Assembly.GetExecutingAssembly().Location);
                            Environment.Exit(0);
                        }
                    }
                    else
                    {
                        // The path is only shown here. It reaches the config through the save
                        // handler, and the caret is put at the end so the whole path is visible.
                        this.CheminCategories.Text = directoryName;
                        this.CheminCategories.Focus();
                        this.CheminCategories.Select(CheminCategories.Text.Length, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfGenerale : 12", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void CheckBoxEspaceDevant1_Checked(object sender, RoutedEventArgs e)
        {
            this.UpDownEspaceDevant1.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// A value of 0 is the stored "no space" state, which the constructor reads as unchecked.
        /// The up-down is hidden together with the reset.
        /// </summary>
        private void CheckBoxEspaceDevant1_Unchecked(object sender, RoutedEventArgs e)
        {
            this.UpDownEspaceDevant1.Value = 0;
            this.UpDownEspaceDevant1.Visibility = Visibility.Collapsed;
        }

        private void CheckBoxEspaceDevant2_Checked(object sender, RoutedEventArgs e)
        {
            this.UpDownEspaceDevant2.Visibility = Visibility.Visible;
        }

        private void CheckBoxEspaceDevant2_Unchecked(object sender, RoutedEventArgs e)
        {
            this.UpDownEspaceDevant2.Value = 0;
            this.UpDownEspaceDevant2.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Writes 0, the stored form of "no presentation", which the constructor turns back into an
        /// unchecked box.
        /// </summary>
        private void CheckBoxDemarrerPresentationApres_Unchecked(object sender, RoutedEventArgs e)
        {
            this.PresentationSecondes.Value = 0;
        }

        /// <summary>
        /// Sets the default title and description fonts for the home, menu and element views. The
        /// sizes are the same in both branches (24, 19, 16, 23, 16); only the font names depend on
        /// ArabicCheckBox. It does not save; callers save through verifierLesFontes or config.Save.
        /// </summary>
        void choisirLaMeilleurFonte()
        {
            if (ArabicCheckBox.IsChecked == true)
            {
                this.config.Configuration.Accueil.titre_taille = 24;
                this.config.Configuration.Accueil.titre_fonte = "Calibri";
                this.config.Configuration.Menu.titre_taille = 19;
                this.config.Configuration.Menu.titre_fonte = "Courier New";
                this.config.Configuration.Menu.description_taille = 16;
                this.config.Configuration.Menu.description_fonte = "Calibri";
                this.config.Configuration.Element.titre_taille = 23;
                this.config.Configuration.Element.titre_fonte = "Courier New";
                this.config.Configuration.Element.description_taille = 16;
                this.config.Configuration.Element.description_fonte = "Calibri";
            }
            else
            {
                this.config.Configuration.Accueil.titre_taille = 24;
                this.config.Configuration.Accueil.titre_fonte = "MV Boli";
                this.config.Configuration.Menu.titre_taille = 19;
                this.config.Configuration.Menu.titre_fonte = "Ebrima";
                this.config.Configuration.Menu.description_taille = 16;
                this.config.Configuration.Menu.description_fonte = "MV Boli";
                this.config.Configuration.Element.titre_taille = 23;
                this.config.Configuration.Element.titre_fonte = "Ebrima";
                this.config.Configuration.Element.description_taille = 16;
                this.config.Configuration.Element.description_fonte = "MV Boli";
            }
        }

        /// <summary>
        /// Checks the five configured font names one by one. For each one not installed it asks
        /// whether to use Arial instead; confirming writes "Arial", declining keeps the missing
        /// name. Every name is written back, changed or not, and the config is always saved, even
        /// when all fonts are present.
        /// </summary>
        void verifierLesFontes()
        {
            // The numbers only index the five font fields, so the check and the write-back can
            // share one loop. Both switches must list the same fields in the same order.
            foreach (int i in new int[] { 1, 2, 3, 4, 5 })
            {
                string f = "";
                switch (i)
                {
                    case 1:
                        f = this.config.Configuration.Accueil.titre_fonte;
                        break;
                    case 2:
                        f = this.config.Configuration.Menu.titre_fonte;
                        break;
                    case 3:
                        f = this.config.Configuration.Menu.description_fonte;
                        break;
                    case 4:
                        f = this.config.Configuration.Element.titre_fonte;
                        break;
                    case 5:
                        f = this.config.Configuration.Element.description_fonte;
                        break;
                }
                // Each missing font gets its own prompt, so a theme with five missing fonts shows
                // five prompts in a row.
                if (!Tools.IsFontInstalled(f))
                {
                    msgBox = new MsgBox();
                    SystemSounds.Question.Play();
                    msgBox.OK_ANNULER = true;
                    msgBox.IMAGE_SOURCE = "/Images/pixabay-warning-sign-30915_640.png";
                    msgBox.TITRE = Messages.SURS_QUESTION;
                    msgBox.MESSAGE = string.Format(Messages.FONTE_INTROUVABLE,f,"Arial");
                    if (msgBox.ShowDialog() == true)
                    {
                        f = "Arial";
                    }
                    // Closed explicitly after the modal dialog returns, before the next font
                    // builds a new MsgBox.
                    msgBox.Close();
                }
                switch (i)
                {
                    case 1:
                        config.Configuration.Accueil.titre_fonte = f;
                        break;
                    case 2:
                        config.Configuration.Menu.titre_fonte = f;
                        break;
                    case 3:
                        config.Configuration.Menu.description_fonte = f;
                        break;
                    case 4:
                        config.Configuration.Element.titre_fonte = f;
                        break;
                    case 5:
                        config.Configuration.Element.description_fonte = f;
                        break;
                }
            }
            this.config.Save();
        }

        /// <summary>
        /// Picks a replacement for sound 1. Only an existing file with a .wav extension, in any
        /// letter case, is accepted. It is played once as a preview and kept in _nouveauSon1; the
        /// save handler copies it only if sound is enabled.
        /// </summary>
        private void Son1_Definir_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                openFileDialog.Filter = "WAV files (*.wav)|*.wav";
                openFileDialog.DefaultExt = ".wav";
                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (Application.Current.Properties["dossier_en_cours"] != null && Application.Current.Properties["dossier_en_cours"].ToString() != string.Empty)
                {
                    openFileDialog.InitialDirectory = Application.Current.Properties["dossier_en_cours"].ToString();
                }
                if (openFileDialog.ShowDialog() == true)
                {
                    if (File.Exists(openFileDialog.FileName))
                    {
                        // The dialog filter can be bypassed by typing a name, so the extension is
                        // checked again. A non-.wav choice is ignored without a message.
                        if(Path.GetExtension(openFileDialog.FileName).ToLower() == ".wav")
                        {
                            SoundPlayer simpleSound = new SoundPlayer(openFileDialog.FileName);
                            simpleSound.Play();
                            simpleSound.Dispose();
                            this._nouveauSon1 = openFileDialog.FileName;
                        }
                    }
                    // The folder is remembered for the next dialog whether or not the file was
                    // accepted.
                    Application.Current.Properties["dossier_en_cours"] = Path.GetDirectoryName(openFileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfGenerale : 13", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same as Son1_Definir_Click, for sound 2 and _nouveauSon2, with error 14.
        /// </summary>
        private void Son2_Definir_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                openFileDialog.Filter = "WAV files (*.wav)|*.wav";
                openFileDialog.DefaultExt = ".wav";
                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (Application.Current.Properties["dossier_en_cours"] != null && Application.Current.Properties["dossier_en_cours"].ToString() != string.Empty)
                {
                    openFileDialog.InitialDirectory = Application.Current.Properties["dossier_en_cours"].ToString();
                }
                if (openFileDialog.ShowDialog() == true)
                {
                    if (File.Exists(openFileDialog.FileName))
                    {
                        if (Path.GetExtension(openFileDialog.FileName).ToLower() == ".wav")
                        {
                            SoundPlayer simpleSound = new SoundPlayer(openFileDialog.FileName);
                            simpleSound.Play();
                            simpleSound.Dispose();
                            this._nouveauSon2 = openFileDialog.FileName;
                        }
                    }
                    Application.Current.Properties["dossier_en_cours"] = Path.GetDirectoryName(openFileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfGenerale : 14", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Plays sound 1 from the first source that exists: the unsaved new choice, then the saved
        /// AppData\DalleLin\Son1.wav, then the relative name page05.wav.
        /// </summary>
        private void JouerSon1Play_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SoundPlayer simpleSound = new SoundPlayer();
                string my_config_folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                if (File.Exists(_nouveauSon1))
                    simpleSound.SoundLocation = _nouveauSon1;
                else if (File.Exists(Path.Combine(my_config_folder, "DalleLin", "Son1.wav")))
                    simpleSound.SoundLocation = Path.Combine(my_config_folder, "DalleLin", "Son1.wav");
                else
                    simpleSound.SoundLocation = "page05.wav";
                simpleSound.Play();
                simpleSound.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfGenerale : 15", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Plays sound 2 from the first source that exists: the unsaved new choice, then the saved
        /// Son2.wav in AppData\DalleLin, then the relative name flash05.wav.
        /// </summary>
        private void JouerSon2Play_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SoundPlayer simpleSound = new SoundPlayer();
                string my_config_folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                
                if (File.Exists(_nouveauSon2))
                    simpleSound.SoundLocation = _nouveauSon2;
                else if (File.Exists(Path.Combine(my_config_folder, "DalleLin", "Son2.wav")))
                    simpleSound.SoundLocation = Path.Combine(my_config_folder, "DalleLin", "Son2.wav");
                else
                    simpleSound.SoundLocation = "flash05.wav";
                simpleSound.Play();
                simpleSound.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfGenerale : 16", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
