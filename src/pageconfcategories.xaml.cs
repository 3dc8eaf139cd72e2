/*
 * Lets a user edit the categories stored under the DalleLin folder. Each category is a
 * "<name>_elements" folder plus two INI files: "<name>.ini" holds its title, its image and its
 * page images in a "Menus" section, and "<name>_elements.ini" holds one section per element. The
 * constructor builds one button per category; clicking a button reads both INI files into
 * collectionPages, where each oPage owns its Element collection, and selecting a page points
 * collectionElements at that same collection. Edits made here change those in-memory lists, set
 * listePagesModifiee or listeElementsModifiee and show the save button, while images to drop are
 * only queued in fichiersASupprimer. BouttonEnregistrer_Click rewrites both INI files from the
 * lists, renumbering pages and elements, and only then deletes the queued files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Media;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using Microsoft.Win32;

namespace DalleLin
{
    /// <summary>
    /// Logique d'interaction pour pageconfcategories.xaml
    /// </summary>
    public partial class PageConfCategories : Page
    {
        /// <summary>
        /// Static, so its value is shared by every instance and by any code reading
        /// PageConfCategories.DalleLin. The constructor replaces this default with
        /// config.Configuration.CheminCategories, and every INI and image path in this class is
        /// built from it.
        /// </summary>
        public static string DalleLin = Path.Combine(@"C:\", "DalleLin");
        /// <summary>
        /// Read from the application-wide "config" property in the constructor; only its category
        /// path is used here.
        /// </summary>
        public Config config;
        /// <summary>
        /// Pages of the loaded category in display order, bound to listBoxPages. This list order,
        /// not each oPage's Numero, decides the page numbers written at save.
        /// </summary>
        private ObservableCollection<oPage> collectionPages = new ObservableCollection<oPage>();
        /// <summary>
        /// After the first page selection this refers to the selected page's own Elements
        /// collection, not to a separate list, so moving or removing an element edits the oPage
        /// that the save walks.
        /// </summary>
        private ObservableCollection<Element> collectionElements = new ObservableCollection<Element>();
        /// <summary>
        /// Full paths of image files to delete once both INI files have been saved; emptied when
        /// another category is loaded, so abandoned edits delete nothing.
        /// </summary>
        private Collection<string> fichiersASupprimer = new Collection<string>();
        /// <summary>
        /// Full path of a "&lt;categorie&gt;_elements" folder, read by BtnFermer_Click to name the
        /// category to show; stays empty when DalleLin has no category folder.
        /// </summary>
        private string _dossier = "";
        /// <summary>
        /// Set by page or element edits and cleared by a load or a save. While either is true,
        /// loading another category, Fermer and closing the window all ask for confirmation first.
        /// </summary>
        private bool listePagesModifiee, listeElementsModifiee;
        /// <summary>
        /// Reused by every prompt, with a new MsgBox created each time; ShowDialog returning false
        /// is treated as the user cancelling.
        /// </summary>
        private MsgBox msgBox;

        /// <summary>
        /// Host window: its Closing event gets the unsaved-changes prompt, and BtnFermer_Click
        /// closes it.
        /// </summary>
        private Window _win;
        /// <summary>
        /// Cancelling the close prompt selects this tab control's first tab, and
        /// PageChoixFormulaire receives it.
        /// </summary>
        private TabControl _tab;

        /// <summary>
        /// All setup runs inside one try. An exception anywhere, such as an unreadable DalleLin
        /// path, stops the rest of the setup, including the window Closing hook, and is shown with
        /// caption code 01.
        /// </summary>
        public PageConfCategories(Window win, TabControl tab)
        {
            InitializeComponent();

            try
            {
                // The "Langue" application property must be set before this page is built, since
                // ToString is called on it directly.
                string langue = Application.Current.Properties["Langue"].ToString();
                // The checkbox follows the stored language setting, while the layout direction
                // below follows the thread's current UI culture, so the two can disagree.
                ArabicCheckBox.IsChecked = langue == "ar";
                if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ar")
                {
                    FlowDirection = FlowDirection.RightToLeft;
                }

                config = (Config)Application.Current.Properties["config"];
                // From here on, every path in the class is rooted at the configured category
                // folder instead of the default.
                DalleLin = config.Configuration.CheminCategories;

                LabelCategories.Content = Messages.CATEGORIES;
                LabelPages.Content = Messages.PAGES;
                LabelElements.Content = Messages.ELEMENTS;
                bouttonMonter.ToolTip = Messages.MONTER;
                bouttonDescendre.ToolTip = Messages.DESCENDRE;
                bouttonModifierPage.ToolTip = Messages.MODIFIER;
                bouttonSupprimerPage.ToolTip = Messages.SUPPRIMER;
                bouttonMonterElement.ToolTip = Messages.MONTER;
                bouttonDescendreElement.ToolTip = Messages.DESCENDRE;
                bouttonModifierElement.ToolTip = Messages.MODIFIER;
                bouttonSupprimerElement.ToolTip = Messages.SUPPRIMER;
                btnAjouterCategorie.ToolTip = Messages.AJOUTER_CATEGORIE;
                btnAjouterPage.ToolTip = Messages.AJOUTER_PAGE;
                btnAjouterElement.ToolTip = Messages.AJOUTER_ELEMENT;
                bouttonAjouterAudio.ToolTip = Messages.AJOUTER_AUDIO;
                bouttonAjouterVideo.ToolTip = Messages.AJOUTER_VIDEO;
                bouttonAjouterFormulaire.ToolTip = Messages.AJOUTER_FORMULAIRE;
                TextActiverMode.Text = Messages.ACTIVER_MODE;
                LabelEnregistrer.Content = Messages.ENREGISTRER;
                LabelFermer.Content = Messages.FERMER;

                // Substring(0, 2) takes the first two letters of the culture's language name.
                // Arabic, French and Spanish each get their own element template, and any other
                // language gets "AnglaisListBoxTemplate".
                switch (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower().Substring(0, 2))
                {
                    case "ar":
                        listBoxElements.ItemTemplate = Resources["ArabeListBoxTemplate"] as DataTemplate;
                        break;
                    case "fr":
                        listBoxElements.ItemTemplate = Resources["FrancaisListBoxTemplate"] as DataTemplate;
                        break;
                    case "es":
                        listBoxElements.ItemTemplate = Resources["EspagnolListBoxTemplate"] as DataTemplate;
                        break;
                    default:
                        listBoxElements.ItemTemplate = Resources["AnglaisListBoxTemplate"] as DataTemplate;
                        break;
                }

                _win = win;
                _tab = tab;

                // Without this folder no category button is made, listBoxPages.Tag stays null and
                // _dossier stays empty.
                if (Directory.Exists(DalleLin))
                {
                    // Keeps the last button created, so the last category found can be loaded once
                    // the loop ends.
                    Button bt = null;

                    // A category is recognised by its "<name>_elements" folder, while its two INI
                    // files are read from DalleLin itself.
                    foreach (string d in Directory.GetDirectories(DalleLin, "*_elements"))
                    {
                        // After the loop this holds the full path of the last category folder
                        // found; loading a category sets it to that category's folder.
                        _dossier = d;
                        // Dropping the nine characters of "_elements" gives the category name:
                        // "Pizzas_elements" becomes "Pizzas".
                        string categorie = new DirectoryInfo(d).Name;
                        categorie = categorie.Substring(0, categorie.Length - 9);

                        IniFile iniFileCategorie = new IniFile(Path.Combine(DalleLin, categorie + ".ini"));
                        string sTitre = iniFileCategorie.GetValue("Infos categorie", "Titre");
                        string sImage = iniFileCategorie.GetValue("Infos categorie", "Image");
                        // Path.Combine keeps a rooted stored path as it is and puts a relative one
                        // under DalleLin. An empty value gives DalleLin itself, which File.Exists
                        // rejects as a folder, so the fallback picture is used.
                        sImage = Path.Combine(DalleLin, sImage);

                        Image image = new Image();
                        if (File.Exists(sImage))
                        {
                            // OnLoad reads the whole file during EndInit and then releases it, so
                            // the image file is not held open and can later be replaced or
                            // deleted.
                            BitmapImage bitmapImage = new BitmapImage();
                            bitmapImage.BeginInit();
                            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                            bitmapImage.UriSource = new Uri(sImage);
                            bitmapImage.EndInit();

                            image.Source = bitmapImage;
                        }
                        else
                        {
                            // Built-in fallback picture from the application's resources, shown
                            // whenever the stored image file is absent.
                            image.Source = new BitmapImage(new Uri(@"pack://application:,,,/Images/pixabay-pizza-2068272_640.jpg"));
                        }
                        image.Stretch = Stretch.Fill;
                        image.RenderTransformOrigin = new Point(0.5, 0.5);

                        bt = new Button();
                        bt.Content = image;
                        // Each foreach pass has its own d, categorie, sTitre and sImage, so the
                        // lambda captures this iteration's values and every button loads its own
                        // category.
                        bt.Click += (ss, ee) =>
                        {
                            try
                            {
                                // Loading replaces all in-memory lists, so unsaved edits would be
                                // lost. Only an explicit false from the dialog cancels the switch.
                                if (listePagesModifiee || listeElementsModifiee)
                                {
                                    // Jouer le son
                                    SystemSounds.Question.Play();

                                    msgBox = new MsgBox();
                                    msgBox.OK_ANNULER = true;
                                    msgBox.IMAGE_SOURCE = @"/Images/pixabay-question-mark-460864_640.png";
                                    msgBox.TITRE = Messages.SURS_QUESTION;
                                    msgBox.MESSAGE = Messages.VOUS_ALLEZ_PERDRE_MODIFICATIONS;
                                    if (msgBox.ShowDialog() == false)
                                    {
                                        return;
                                    }
                                }

                                // The loaded category is the one Fermer shows to the visitor. Files
                                // queued for deletion belong to the changes just given up.
                                _dossier = d;
                                fichiersASupprimer.Clear();
                                // Both lists are emptied and both flags cleared, so the newly
                                // loaded category starts unmodified with the save button hidden.
                                collectionPages.Clear();
                                collectionElements.Clear();
                                listePagesModifiee = false;
                                listeElementsModifiee = false;
                                bouttonEnregistrer.Visibility = Visibility.Hidden;
                                labelCopyRight.Visibility = Visibility.Visible;

                                // The Tag holds three values in a fixed order: the category name,
                                // its title, and the full image path. Other handlers read them by
                                // index, with 0 as the folder.
                                listBoxPages.Tag = new Collection<string>
                                {
                                    categorie,
                                    sTitre,
                                    sImage
                                };

                                // Charger la liste des images
                                IniFile iniFilePages = new IniFile(Path.Combine(DalleLin, categorie + ".ini"));
                                // Keys of the "Menus" section are page numbers, and their values
                                // are page image paths.
                                ICollection clesPages = iniFilePages.GetSection("Menus");
                                // return a copy of the keys
                                string[] keysPages = new string[clesPages.Count];
                                clesPages.CopyTo(keysPages, 0);

                                // Trier les clés compte tenu qu'elles peuvent être de type alphanumérique
                                int[] tableauEntiersPages = Array.ConvertAll(keysPages, delegate (string z) { return int.Parse(z); });
                                // Sorting as integers keeps "10" after "9", where a text sort
                                // would put it first. int.Parse throws on any key that is not a
                                // whole number, which aborts the load with caption code 02.
                                Array.Sort(tableauEntiersPages);
                                string valeurPages = "";
                                // One oPage is built per key, in ascending key order.
                                foreach (int key in tableauEntiersPages)
                                {
                                    // Each page gets its own collection;
                                    // ListBoxPages_SelectionChanged later hands this same
                                    // collection to the element list.
                                    ObservableCollection <Element> collectionElementsDeLaPage = new ObservableCollection<Element>();

                                    listeElementsModifiee = false;

                                    int numeroElement = 0;
                                    // The elements file is opened and all of its sections are
                                    // scanned again for each page, so P pages and S sections cost
                                    // P × S section checks.
                                    IniFile iniFileElement = new IniFile(Path.Combine(DalleLin, categorie + "_elements.ini"));
                                    // Sections are visited in name order, which for "Pizzas 03a",
                                    // "Pizzas 03b" and so on gives back the order the save wrote
                                    // them in.
                                    foreach (var section in iniFileElement.GetSections().Keys.Cast<string>().OrderBy(x => x))
                                    {
                                        int i;
                                        string strChiffre = "";

                                        // Takes the text from the last space onward, space
                                        // included: "Pizzas 03b" gives " 03b". A section name with
                                        // no space makes Substring(-1) throw, which aborts the
                                        // load with caption code 02.
                                        string numeroPage = section.Substring(section.LastIndexOf(" "));
                                        // Keeps only the digit characters: " 03b" becomes "03",
                                        // which parses to 3 and matches page key 3.
                                        for (int j = 0; j < numeroPage.Length; j++)
                                        {
                                            if (int.TryParse(numeroPage[j].ToString(), out i))
                                            {
                                                strChiffre += i.ToString();
                                            }
                                        }
                                        // With no digits strChiffre is empty, TryParse fails and i
                                        // is 0, so the section joins a page only if "Menus" has a
                                        // key 0.
                                        int.TryParse(strChiffre, out i);

                                        if (key == i)
                                        {
                                            // Elements are numbered 1, 2, 3 and so on per page, in
                                            // the order their sections matched.
                                            numeroElement++;
                                            string nom = iniFileElement.GetValue(section, "Nom");
                                            string titre = iniFileElement.GetValue(section, "Titre");
                                            string description = iniFileElement.GetValue(section, "Description");
                                            string cheminImage = iniFileElement.GetValue(section, "Image");
                                            string audio = iniFileElement.GetValue(section, "Audio");
                                            string video = iniFileElement.GetValue(section, "Video");
                                            // A missing or non-numeric Formulaire value leaves
                                            // formulaire at 0, the case in which no form icon is
                                            // shown.
                                            int.TryParse(iniFileElement.GetValue(section, "Formulaire"), out int formulaire);

                                            // Path.Combine returns a rooted stored path unchanged,
                                            // and prefixes a relative one with DalleLin.
                                            cheminImage = Path.Combine(DalleLin, cheminImage);
                                            collectionElementsDeLaPage.Add(new Element() { Numero = numeroElement, Nom = nom, Titre = titre, Description = description, Image = cheminImage, Audio = audio, Video = video, Formulaire = formulaire });
                                        }
                                    }

                                    // Chercher le chemin des images
                                    valeurPages = iniFilePages.GetValue("Menus", key.ToString());
                                    // Same rule as for element images: a relative page image is
                                    // put under DalleLin and a rooted one is kept.
                                    valeurPages = Path.Combine(DalleLin, valeurPages);

                                    // Numero keeps the INI key. After keys 1, 2 and 5, for
                                    // example, the third page has Numero 5 until the next save
                                    // renumbers it.
                                    collectionPages.Add(new oPage() { Numero = key, Image = valeurPages, Elements = collectionElementsDeLaPage });
                                }

                                listBoxPages.ItemsSource = collectionPages;
                                listBoxPages.DisplayMemberPath = "Image";
                                // Selecting the first page raises ListBoxPages_SelectionChanged,
                                // which shows that page's image and binds its elements.
                                listBoxPages.SelectedIndex = 0;
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "PageConfCategories : 02", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        };

                        // Each category shows its name above its button, then its title, a
                        // Modifier button and a 25 by 25 spacer.
                        TextBlock txtNom = new TextBlock();
                        txtNom.TextWrapping = TextWrapping.NoWrap;
                        txtNom.Text = categorie;
                        txtNom.FontWeight = FontWeights.Bold;
                        txtNom.HorizontalAlignment = HorizontalAlignment.Center;
                        txtNom.FontSize = 14;

                        spCategories.Children.Add(txtNom);
                        spCategories.Children.Add(bt);

                        TextBlock txtTitre = new TextBlock();
                        txtTitre.TextWrapping = TextWrapping.WrapWithOverflow;
                        // An empty title shows Messages.SANS_TITRE, and tabs in a stored title are
                        // shown as line breaks; the raw title stays in Tag.
                        txtTitre.Text = (sTitre == "") ? Messages.SANS_TITRE : sTitre.Replace("\t", "\r\n");
                        txtTitre.Tag = sTitre;
                        txtTitre.HorizontalAlignment = HorizontalAlignment.Center;

                        spCategories.Children.Add(txtTitre);

                        WrapPanel wpModifier = new WrapPanel();
                        wpModifier.HorizontalAlignment = HorizontalAlignment.Center;
                        wpModifier.Orientation = System.Windows.Controls.Orientation.Vertical;

                        Label lbModifier = new Label();
                        lbModifier.Content = Messages.MODIFIER;
                        lbModifier.HorizontalAlignment = HorizontalAlignment.Center;
                        lbModifier.Foreground = Brushes.DarkTurquoise;
                        lbModifier.Style = Resources["BoldLabelStyle"] as Style;
                        wpModifier.Children.Add(lbModifier);

                        Button btnModifier = new Button();
                        btnModifier.Margin = new Thickness(5);
                        btnModifier.Style = Resources["FlatButtonStyle"] as Style;
                        btnModifier.Content = wpModifier;
                        btnModifier.MaxWidth = 100;
                        btnModifier.Click += (ss, ee) =>
                        {
                            try
                            {
                                // The category is edited in the frame overlay.
                                // PageModifierCategorie gets the category name and, by ref, the
                                // title TextBlock and the button Image shown here.
                                frame.Visibility = Visibility.Visible;
                                frame.Navigate(new PageModifierCategorie(frame, categorie, ref txtTitre, ref image));
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "PageConfCategories : 03", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        };

                        spCategories.Children.Add(btnModifier);

                        System.Windows.Shapes.Rectangle espace = new System.Windows.Shapes.Rectangle();
                        espace.Width = 25;
                        espace.Height = 25;
                        spCategories.Children.Add(espace);
                    }
                    // Simulates a click on the last button made, so the last category in
                    // GetDirectories order is loaded at start. With no category folder nothing is
                    // loaded and listBoxPages.Tag stays null.
                    if (bt != null)
                    {
                        bt.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this));
                    }
                }

                // Registered on the host window. Unsaved edits make the user confirm the close,
                // and refusing cancels it and returns the tab control to its first tab.
                win.Closing += (ss, ee) =>
                {
                    try
                    {
                        // Jouer le son
                        SystemSounds.Question.Play();

                        msgBox = new MsgBox();
                        msgBox.OK_ANNULER = true;
                        msgBox.IMAGE_SOURCE = @"/Images/pixabay-question-mark-460864_640.png";
                        msgBox.TITRE = Messages.SURS_QUESTION;
                        msgBox.MESSAGE = Messages.VOUS_ALLEZ_PERDRE_MODIFICATIONS;

                        // The sound plays on every close, but the dialog appears only when
                        // something is unsaved.
                        if (listePagesModifiee || listeElementsModifiee)
                        {
                            if (msgBox.ShowDialog() == false)
                            {
                                ee.Cancel = true;
                                _tab.SelectedIndex = 0;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "PageConfCategories : 04", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                };
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 01", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        ~PageConfCategories()
        {
        }

        /// <summary>
        /// Shows PageInfoBulle in a modal bubble over the configuration window; this handler itself
        /// creates no category.
        /// </summary>
        private void BtnAjouterCategorie_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The configuration window is looked up among the open windows. It is dimmed to 30
                // % opacity and blurred while the bubble is open, and both are restored
                // afterwards.
                frmConfiguration frmConfiguration = Application.Current.Windows.OfType<frmConfiguration>().FirstOrDefault();
                frmConfiguration.Opacity = 0.3;
                frmConfiguration.Effect = new BlurEffect();

                // A WPF element can have only one parent, so frame must leave its grid before it
                // can become the Content of the new window.
                Grid grid = (Grid)frame.Parent;
                grid.Children.Remove(frame);

                // Borderless, transparent and topmost, so only the page shown in frame is visible,
                // centred on screen and owned by the configuration window.
                Window winInfoBulle = new Window()
                {
                    Owner = frmConfiguration,
                    ShowInTaskbar = false,
                    Background = Brushes.Transparent,
                    AllowsTransparency = true,
                    WindowStyle = WindowStyle.None,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Topmost = true,
                    Content = frame
                };

                frame.Visibility = Visibility.Visible;
                frame.Navigate(new PageInfoBulle(frame, Messages.CATEGORIES.ToLower()));
                // ShowDialog blocks until the bubble closes; the steps below undo the setup in
                // reverse order.
                winInfoBulle.ShowDialog();

                // Clearing Content first releases frame from the bubble window, so the grid can
                // take it back.
                winInfoBulle.Content = null;
                winInfoBulle.Close();
                grid.Children.Add(frame);

                frmConfiguration.Opacity = 1;
                frmConfiguration.Effect = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 05", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Adds a page to the loaded category from an image file chosen by the user; the new page
        /// has no elements yet.
        /// </summary>
        private void BtnAjouterPage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Récupérer le nom du dossier de la catégorie
                if (listBoxPages.Tag == null)
                {
                    // Jouer le son
                    SystemSounds.Exclamation.Play();

                    // listBoxPages.Tag is null until a category has been loaded. The box asks for
                    // one, and the handler returns when the box is closed with true.
                    msgBox = new MsgBox();
                    msgBox.OK_ANNULER = false;
                    msgBox.IMAGE_SOURCE = @"/Images/pixabay-sign-36071_640.png";
                    msgBox.TITRE = Messages.EXCLAMATION;
                    msgBox.MESSAGE = Messages.VEUILLEZ_SEL_CATEGORIE;
                    if (msgBox.ShowDialog() == true)
                    {
                        return;
                    }
                }
                // Index 0 of the Tag is the category name, used as the folder the image is copied
                // into.
                string categorie = ((listBoxPages.Tag as Collection<string>).ElementAt(0));

                OpenFileDialog open = new OpenFileDialog();
                open.Filter = "Image Files(*.BMP;*.JPG;*.JPEG;*.PNG;*.TIF;*.GIF)|*.BMP;*.JPG;*.JPEG;*.PNG;*.TIF;*.GIF|All files (*.*)|*.*";
                // The dialog opens in the user's documents folder, or in the folder of the last
                // image picked. The "dossier_en_cours" property is shared with
                // BouttonModifierPage_Click.
                open.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // Le dossier où était le fichier, précédemment
                if (Application.Current.Properties["dossier_en_cours"] != null && Application.Current.Properties["dossier_en_cours"].ToString() != string.Empty)
                {
                    open.InitialDirectory = Application.Current.Properties["dossier_en_cours"].ToString();
                }
                if (open.ShowDialog() == true)
                {
                    // The chosen file goes to DalleLin\<categorie>: for category "Pizzas",
                    // "D:\photos\p1.jpg" becomes "C:\DalleLin\Pizzas\p1.jpg" when DalleLin is
                    // "C:\DalleLin".
                    if (File.Exists(open.FileName))
                    {
                        // Déterminer le chemin de l'image
                        string destination = Path.Combine(DalleLin, categorie, Path.GetFileName(open.FileName));

                        // Vérifier que l'image n'existe pas
                        List<oPage> pagesTrouvees = collectionPages.Where(file => file.Image.Equals(destination)).ToList();
                        // An existing page with exactly this destination path, compared
                        // case-sensitively, means the page is refused and a message box is shown
                        // instead.
                        if (pagesTrouvees.Count == 0)
                        {
                            listePagesModifiee = true;
                            bouttonEnregistrer.Visibility = Visibility.Visible;
                            labelCopyRight.Visibility = Visibility.Hidden;

                            // Copier l'image dans le dossier souhaité
                            if (open.FileName != destination)
                            {
                                // Copying a file onto itself would throw, so a file picked from
                                // the category folder is used in place. Otherwise an existing file
                                // of the same name is overwritten.
                                File.Copy(open.FileName, destination, true);
                            }

                            BitmapImage bitmapImage = new BitmapImage();
                            bitmapImage.BeginInit();
                            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                            bitmapImage.UriSource = new Uri(destination);
                            bitmapImage.EndInit();

                            imagePage.Source = bitmapImage;
                            // Numero is one more than the current count; the save renumbers every
                            // page anyway.
                            collectionPages.Add(new oPage() { Numero = collectionPages.Count + 1, Image = destination, Elements = new ObservableCollection<Element>() });
                        }
                        else
                        {
                            // Jouer le son
                            SystemSounds.Exclamation.Play();

                            msgBox = new MsgBox();
                            msgBox.OK_ANNULER = false;
                            msgBox.IMAGE_SOURCE = @"/Images/pixabay-sign-36071_640.png";
                            msgBox.TITRE = Messages.EXCLAMATION;
                            msgBox.MESSAGE = Messages.PAGE_INEXISTANTE;
                            msgBox.ShowDialog();
                        }
                    }
                    // Remembered even when the chosen file no longer exists, so the next dialog
                    // opens in the same folder.
                    Application.Current.Properties["dossier_en_cours"] = Path.GetDirectoryName(open.FileName);
                }

                // Selects the last page, normally the one just added, which refreshes the preview
                // and the element list.
                listBoxPages.SelectedIndex = listBoxPages.Items.Count - 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 06", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens PageAjouterElement in the frame overlay for the selected page.
        /// </summary>
        private void BtnAjouterElement_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // An element belongs to a page, so a page must be selected; SelectedIndex -1 means
                // none is.
                if (listBoxPages.SelectedIndex == -1)
                {
                    // Jouer le son
                    SystemSounds.Exclamation.Play();

                    msgBox = new MsgBox();
                    msgBox.OK_ANNULER = false;
                    msgBox.IMAGE_SOURCE = @"/Images/pixabay-sign-36071_640.png";
                    msgBox.TITRE = Messages.EXCLAMATION;
                    msgBox.MESSAGE = Messages.VEUILLEZ_SEL_PAGE;
                    if (msgBox.ShowDialog() == true)
                    {
                        return;
                    }
                }

                frame.Visibility = Visibility.Visible;
                string categorie = ((listBoxPages.Tag as Collection<string>).ElementAt(0));
                // PageAjouterElement gets true here and false from BouttonModifierElement_Click.
                // It also receives the category name, the selected page's index and, by ref, the
                // element list and the element preview.
                frame.Navigate(new PageAjouterElement(true, frame, categorie, listBoxPages.SelectedIndex, ref listBoxElements, ref imageElement));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 07", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// After up to two confirmations, reloads the visitor interface with the category last
        /// loaded here and closes the host window.
        /// </summary>
        private void BtnFermer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Jouer le son
                SystemSounds.Beep.Play();

                msgBox = new MsgBox();
                msgBox.OK_ANNULER = true;
                msgBox.IMAGE_SOURCE = @"/Images/pixabay-warning-sign-30915_640.png";
                msgBox.TITRE = Messages.MODE_VISITEUR_ACTIVE;
                msgBox.MESSAGE = Messages.MODE_VISITEUR_ATTENTION;

                // The visitor-mode warning appears only when the checkbox is ticked. Cancelling
                // it, or the unsaved-changes prompt that follows, leaves the window open.
                if (checkboxValiderConfiguration.IsChecked == true)
                {
                    if (msgBox.ShowDialog() == false)
                    {
                        return;
                    }
                }

                // Jouer le son
                SystemSounds.Question.Play();

                msgBox = new MsgBox();
                msgBox.OK_ANNULER = true;
                msgBox.IMAGE_SOURCE = @"/Images/pixabay-question-mark-460864_640.png";
                msgBox.TITRE = Messages.SURS_QUESTION;
                msgBox.MESSAGE = Messages.VOUS_ALLEZ_PERDRE_MODIFICATIONS;

                if (listePagesModifiee || listeElementsModifiee)
                {
                    if (msgBox.ShowDialog() == false)
                    {
                        return;
                    }
                }

                // _dossier is the full path of the loaded category's "<categorie>_elements" (""
                // when there is none): dropping the nine characters of "_elements" gives its name.
                string categorie = _dossier == "" ? "" : Path.GetFileName(_dossier.Substring(0, _dossier.Length - 9));

                // Rafraîchir les pages et les pictos de l'interface frmVisiteur
                MainWindow.ChargerCategorie(categorie);

                // The user agreed to lose the changes: the window's own prompt must not ask again
                listePagesModifiee = false;
                listeElementsModifiee = false;
                // Fermer writes nothing to disk, so edits not saved with Enregistrer are dropped.
                // The visitor interface above was reloaded with the category last loaded here, or
                // with an empty name when none was.
                _win.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 08", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BtnAgrandir_Click(object sender, RoutedEventArgs e)
        {
        }

        private void BtnReduire_Click(object sender, RoutedEventArgs e)
        {
        }

        private void LabelCopyRight_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Opens a web address with the shell's default handler; a failure is reported with
                // caption code 09.
                System.Diagnostics.Process.Start("https://www.vendor.example/");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 09", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void CheckboxValiderConfiguration_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The checkbox state reaches disk only when BouttonEnregistrer_Click writes the
                // Configuration key of every category, so ticking it shows the save button.
                bouttonEnregistrer.Visibility = Visibility.Visible;
                labelCopyRight.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 10", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Moves the selected page one place down by removing it and inserting it one index later.
        /// </summary>
        private void BouttonDescendre_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                oPage SelectedItem = (this.listBoxPages.SelectedItem as oPage);
                int currentPositionPage = this.collectionPages.IndexOf(SelectedItem);

                // The last page cannot move down, and with no selection IndexOf gives -1, so
                // nothing happens.
                if (currentPositionPage > -1 && currentPositionPage < this.collectionPages.Count - 1)
                {
                    collectionPages.Remove(SelectedItem);
                    collectionPages.Insert(currentPositionPage + 1, SelectedItem);
                    // Removing the item clears its selection, so it is selected again to keep the
                    // same page active for further moves.
                    this.listBoxPages.SelectedItem = SelectedItem;

                    // Numero is left unchanged; the new order counts only once it has been saved.
                    listePagesModifiee = true;
                    bouttonEnregistrer.Visibility = Visibility.Visible;
                    labelCopyRight.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 11", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BouttonMonter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                oPage SelectedItem = (this.listBoxPages.SelectedItem as oPage);
                int currentPositionPage = this.collectionPages.IndexOf(SelectedItem);

                // The first page cannot move up; otherwise this mirrors BouttonDescendre_Click.
                if (currentPositionPage > -1 && currentPositionPage > 0)
                {
                    collectionPages.Remove(SelectedItem);
                    collectionPages.Insert(currentPositionPage - 1, SelectedItem);
                    this.listBoxPages.SelectedItem = SelectedItem;

                    listePagesModifiee = true;
                    bouttonEnregistrer.Visibility = Visibility.Visible;
                    labelCopyRight.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 12", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Removes the selected page from the list and queues its image for deletion at save.
        /// </summary>
        private void BouttonSupprimerPage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                oPage SelectedItem = (this.listBoxPages.SelectedItem as oPage);
                // The page's element list goes with it. Only the page image path is queued, and
                // that file is deleted only after a successful save.
                if (this.collectionPages.IndexOf(SelectedItem) > -1)
                {
                    imagePage.Source = null;

                    listePagesModifiee = true;
                    bouttonEnregistrer.Visibility = Visibility.Visible;
                    labelCopyRight.Visibility = Visibility.Hidden;

                    fichiersASupprimer.Add(SelectedItem.Image);
                    collectionPages.Remove(SelectedItem);
                    // Selects the first remaining page, whose image ListBoxPages_SelectionChanged
                    // then shows.
                    listBoxPages.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 13", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Replaces the selected page's picture. The chosen file is copied into
        /// DalleLin\&lt;categorie&gt; as in BtnAjouterPage_Click, but without the duplicate-page
        /// check.
        /// </summary>
        private void BouttonModifierPage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                oPage SelectedItem = (this.listBoxPages.SelectedItem as oPage);
                if (this.collectionPages.IndexOf(SelectedItem) > -1)
                {
                    OpenFileDialog open = new OpenFileDialog();
                    open.Filter = "Image Files(*.BMP;*.JPG;*.JPEG;*.PNG;*.TIF;*.GIF)|*.BMP;*.JPG;*.JPEG;*.PNG;*.TIF;*.GIF|All files (*.*)|*.*";
                    open.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    // Le dossier où était le fichier, précédemment
                    if (Application.Current.Properties["dossier_en_cours"] != null && Application.Current.Properties["dossier_en_cours"].ToString() != string.Empty)
                    {
                        open.InitialDirectory = Application.Current.Properties["dossier_en_cours"].ToString();
                    }
                    if (open.ShowDialog() == true)
                    {
                        if (File.Exists(open.FileName))
                        {
                            // The page counts as modified as soon as an existing file is chosen,
                            // before the copy is done.
                            listePagesModifiee = true;
                            bouttonEnregistrer.Visibility = Visibility.Visible;
                            labelCopyRight.Visibility = Visibility.Hidden;

                            // Déterminer le chemin de l'image
                            string categorie = ((listBoxPages.Tag as Collection<string>).ElementAt(0));
                            string chemin = Path.Combine(DalleLin, categorie, Path.GetFileName(open.FileName));
                            // Copier l'image dans le dossier souhaité
                            if (open.FileName != chemin)
                            {
                                // An IOException here, such as the destination being in use, goes
                                // to the IOException handler below. The page then keeps its old
                                // path, because the assignment further down is not reached.
                                File.Copy(open.FileName, chemin, true);
                            }

                            BitmapImage bitmapImage = new BitmapImage();
                            bitmapImage.BeginInit();
                            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                            bitmapImage.UriSource = new Uri(chemin);
                            bitmapImage.EndInit();

                            imagePage.Source = bitmapImage;

                            // Supprimer l'ancienne image
                            // Ne pas supprimer l'image quand le chemin est identique
                            try
                            {
                                // Like removals, the replaced image is only queued, and deleted
                                // after a successful save, unless it has the same path as the new
                                // one. Any failure is ignored so the new path is still recorded.
                                if (SelectedItem.Image != chemin && File.Exists(SelectedItem.Image))
                                {
                                    fichiersASupprimer.Add(SelectedItem.Image);
                                }
                            }
                            catch
                            {
                                // Ignorer l'erreur
                            }

                            SelectedItem.Image = chemin;
                            // The list displays each page's Image path through DisplayMemberPath,
                            // so it is refreshed to show the new one.
                            listBoxPages.Items.Refresh();
                        }
                        Application.Current.Properties["dossier_en_cours"] = Path.GetDirectoryName(open.FileName);
                    }
                }
            }
            catch (IOException)
            {
                // Jouer le son
                SystemSounds.Asterisk.Play();

                // Only IOException gets the image-in-use message; every other failure gets the
                // generic box with caption code 14.
                msgBox = new MsgBox();
                msgBox.OK_ANNULER = false;
                msgBox.IMAGE_SOURCE = @"/Images/pixabay-warning-sign-30915_640.png";
                msgBox.TITRE = Messages.ERREUR;
                msgBox.MESSAGE = Messages.IMAGE_UTILISEE;
                msgBox.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 14", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Shows the selected page's picture and binds the element list to that page's own
        /// elements.
        /// </summary>
        private void ListBoxPages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The element preview is cleared on every page change;
                // ListBoxElements_SelectionChanged fills it again when an element is selected.
                imageElement.Source = null;

                // Null while the list is empty, and during the Remove and Insert of a page move.
                if (this.listBoxPages.SelectedItem != null)
                {
                    // Sélectionner la page
                    oPage valeur = this.listBoxPages.SelectedItem as oPage;

                    // Changer la page
                    string nomImage = valeur.Image;
                    // A missing file shows the built-in fallback picture instead of throwing.
                    if (File.Exists(nomImage))
                    {
                        BitmapImage bitmapImage = new BitmapImage();
                        bitmapImage.BeginInit();
                        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                        bitmapImage.UriSource = new Uri(nomImage);
                        bitmapImage.EndInit();

                        imagePage.Source = bitmapImage;
                    }
                    else
                    {
                        imagePage.Source = new BitmapImage(new Uri(@"pack://application:,,,/Images/pixabay-pizza-2068272_640.jpg"));
                    }

                    btnAjouterElement.Visibility = Visibility.Visible;

                    // Changer la liste des inputs
                    collectionElements = valeur.Elements;
                    // The page's own collection is assigned, not a copy, so the element handlers
                    // edit the oPage that the save reads.
                    this.listBoxElements.ItemsSource = collectionElements;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 15", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BouttonDescendreElement_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The cast yields null when nothing is selected; IndexOf then gives -1 and nothing
                // moves.
                Element element = (Element)listBoxElements.SelectedItem;

                // Sélectionner la page
                int currentPositionElement = collectionElements.IndexOf(element);
                // Same remove-and-insert move as for pages; the last element cannot move down.
                if (currentPositionElement > -1 && currentPositionElement < collectionElements.Count - 1)
                {
                    collectionElements.Remove(element);
                    collectionElements.Insert(currentPositionElement + 1, element);

                    listBoxElements.SelectedItem = element;

                    listeElementsModifiee = true;
                    bouttonEnregistrer.Visibility = Visibility.Visible;
                    labelCopyRight.Visibility = Visibility.Hidden;
                    // After a move, the Modifier and Supprimer element buttons stay hidden until
                    // BouttonEnregistrer_Click shows them again.
                    bouttonModifierElement.Visibility = Visibility.Hidden;
                    bouttonSupprimerElement.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 16", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BouttonMonterElement_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Element element = (Element)listBoxElements.SelectedItem;

                // Sélectionner la page
                int currentPositionElement = collectionElements.IndexOf(element);
                // The first element cannot move up.
                if (currentPositionElement > -1 && currentPositionElement > 0)
                {
                    collectionElements.Remove(element);
                    collectionElements.Insert(currentPositionElement - 1, element);

                    listBoxElements.SelectedItem = element;

                    listeElementsModifiee = true;
                    bouttonEnregistrer.Visibility = Visibility.Visible;
                    labelCopyRight.Visibility = Visibility.Hidden;
                    bouttonModifierElement.Visibility = Visibility.Hidden;
                    bouttonSupprimerElement.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 17", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Removes the selected element from its page, possibly queues its picture, and renumbers
        /// what is left.
        /// </summary>
        private void BouttonSupprimerElement_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cleared at once; selecting index 0 below shows the next element's picture again.
                imageElement.Source = null;

                Element element = (Element)listBoxElements.SelectedItem;
                if (this.collectionElements.IndexOf(element) > -1)
                {
                    listeElementsModifiee = true;
                    bouttonEnregistrer.Visibility = Visibility.Visible;
                    labelCopyRight.Visibility = Visibility.Hidden;

                    // The picture stays while another element of the category still uses it.
                    if (!collectionPages.Any(p => p.Elements.Any(x => x != element && x.Image == element.Image)))
                    {
                        // x != element compares references, so only this Element object is
                        // excluded from the search over every page of the category.
                        fichiersASupprimer.Add(element.Image);
                    }

                    collectionElements.Remove(element);
                    listBoxElements.SelectedIndex = 0;

                    // Numbers are rewritten 1 to n in list order: deleting the second of elements
                    // 1, 2 and 3 leaves 1 and 2.
                    int j = 0;
                    foreach (Element element2 in collectionElements)
                    {
                        j++;
                        element2.Numero = j;
                    }
                    // Numero changed in place on existing objects, so the list is refreshed to
                    // show the new numbers.
                    listBoxElements.Items.Refresh();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 18", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BouttonModifierElement_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Also reached from a double-click on the list, with null arguments that this
                // handler does not use.
                Element element = (Element)listBoxElements.SelectedItem;
                if (this.collectionElements.IndexOf(element) > -1)
                {
                    frame.Visibility = Visibility.Visible;

                    // Récupérer le nom du dossier de la catégorie
                    string categorie = ((listBoxPages.Tag as Collection<string>).ElementAt(0));

                    frame.Navigate(new PageAjouterElement(false, frame, categorie, listBoxPages.SelectedIndex, ref listBoxElements, ref imageElement));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 19", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Shows the selected element's picture and the icon of its form type.
        /// </summary>
        private void ListBoxElements_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Cleared first, so an element with Formulaire 0, or any value above 4, shows no
                // icon.
                pictoFormulaire.Source = null;

                if (this.listBoxElements.SelectedItem != null)
                {
                    // Sélectionner l'élément
                    Element element = this.listBoxElements.SelectedItem as Element;

                    // Changer l'image de la page
                    string nomImage = element.Image;
                    if (File.Exists(nomImage))
                    {
                        BitmapImage bitmapImage = new BitmapImage();
                        bitmapImage.BeginInit();
                        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                        bitmapImage.UriSource = new Uri(nomImage);
                        bitmapImage.EndInit();

                        imageElement.Source = bitmapImage;
                    }
                    else
                    {
                        imageElement.Source = new BitmapImage(new Uri(@"pack://application:,,,/Images/pixabay-pizza-2068272_640.jpg"));
                    }

                    // Formulaire
                    switch (element.Formulaire)
                    {
                        // Formulaire values 1 to 4 each pick one built-in icon.
                        case 1:
                            pictoFormulaire.Source = new BitmapImage(new Uri("pack://application:,,,/Images/pixabay-calendar-316814_640.png"));
                            break;
                        case 2:
                            pictoFormulaire.Source = new BitmapImage(new Uri("pack://application:,,,/Images/pixabay-contact-us-1908763_640.png"));
                            break;
                        case 3:
                            pictoFormulaire.Source = new BitmapImage(new Uri("pack://application:,,,/Images/pixabay-ballot-box-32384_640.png"));
                            break;
                        case 4:
                            pictoFormulaire.Source = new BitmapImage(new Uri("pack://application:,,,/Images/pixabay-credit-card-1369111_640.png"));
                            break;
                        default:
                            // Cas 0
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 20", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Writes the loaded category back to disk, then records the configuration state in every
        /// category's INI file.
        /// </summary>
        private void BouttonEnregistrer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The save button is hidden before anything is written, and both flags are cleared
                // before the files are rewritten.
                bouttonEnregistrer.Visibility = Visibility.Hidden;
                labelCopyRight.Visibility = Visibility.Visible;

                // Without page or element changes, the INI files are left alone and only the
                // Configuration state below is written.
                if (listePagesModifiee || listeElementsModifiee)
                {
                    listePagesModifiee = false;
                    listeElementsModifiee = false;
                    Collection<string> valeurs = listBoxPages.Tag as Collection<string>;
                    string categorie = (valeurs.ElementAt(0));
                    // Index 0 of the Tag names the loaded category; its title and image are read
                    // here because the file is deleted next.
                    IniFile iniFileInfos = new IniFile(Path.Combine(DalleLin, categorie + ".ini"));
                    string titreCategorie = iniFileInfos.GetValue("Infos categorie", "Titre");
                    string imageCategorie = iniFileInfos.GetValue("Infos categorie", "Image");

                    // Both files are deleted, so no section or key of a removed page or element
                    // survives; everything is rebuilt from collectionPages.
                    File.Delete(Path.Combine(DalleLin, categorie + ".ini"));
                    File.Delete(Path.Combine(DalleLin, categorie + "_elements.ini"));

                    IniFile iniFilePages = new IniFile(Path.Combine(DalleLin, categorie + ".ini"));
                    IniFile iniFileElements = new IniFile(Path.Combine(DalleLin, categorie + "_elements.ini"));

                    // The category title and image have to be written again, because the file
                    // holding them was just deleted. They were read from that file just before, so
                    // a title or picture changed with "Modifier" since the category was loaded stays.
                    iniFilePages.SetValue("Infos categorie", "Image", imageCategorie);
                    iniFilePages.SetValue("Infos categorie", "Titre", titreCategorie);

                    // Page and element images are stored relative to DalleLin, and the +1 skips
                    // the separator: "C:\DalleLin" and "C:\DalleLin\Pizzas\p1.jpg" give
                    // "Pizzas\p1.jpg". An image outside DalleLin keeps its full path, which the
                    // loaders' Path.Combine returns unchanged; DalleLin itself (a page or an
                    // element with no picture) and "" are stored as "".
                    string cheminRelatif(string image) => image.StartsWith(DalleLin + "\\") ? image.Substring(DalleLin.Length + 1) : image == DalleLin ? "" : image;

                    // numPage counts pages from 1 in list order.
                    int numPage = 0;
                    foreach (oPage indexPage in collectionPages)
                    {
                        numPage++;
                        // Pages are renumbered 1..n in their current list order, whatever their
                        // Numero was.
                        iniFilePages.SetValue("Menus", numPage.ToString(), cheminRelatif(indexPage.Image));
                        int numPicto = 0;
                        foreach (Element indexElement in indexPage.Elements)
                        {
                            // numPicto 0 gives character 97, the letter 'a', and 1 gives 'b'. So
                            // the second element of page 3 in category "Pizzas" is written to
                            // section "Pizzas 03b", which the loader reads back as page 3.
                            char lettre = (char)(96 + numPicto + 1);

                            // Element numbers are reset to their position within the page,
                            // starting at 1.
                            indexElement.Numero = numPicto + 1;
                            // D2 pads the page number to two digits: page 3 gives "03", and page
                            // 12 gives "12".
                            iniFileElements.SetValue(categorie + " " + numPage.ToString("D2") + lettre.ToString(), "Image", cheminRelatif(indexElement.Image));
                            iniFileElements.SetValue(categorie + " " + numPage.ToString("D2") + lettre.ToString(), "Nom", indexElement.Nom);
                            iniFileElements.SetValue(categorie + " " + numPage.ToString("D2") + lettre.ToString(), "Description", indexElement.Description);
                            iniFileElements.SetValue(categorie + " " + numPage.ToString("D2") + lettre.ToString(), "Titre", indexElement.Titre);
                            iniFileElements.SetValue(categorie + " " + numPage.ToString("D2") + lettre.ToString(), "Audio", indexElement.Audio);
                            iniFileElements.SetValue(categorie + " " + numPage.ToString("D2") + lettre.ToString(), "Video", indexElement.Video);
                            iniFileElements.SetValue(categorie + " " + numPage.ToString("D2") + lettre.ToString(), "Formulaire", indexElement.Formulaire.ToString());
                            numPicto++;
                        }
                        // Refreshes the element list so renumbered items show their new numbers.
                        listBoxElements.Items.Refresh();
                    }
                    // Queued images are deleted only after both files are saved. An exception
                    // while writing skips the deletion and leaves the queue as it is.
                    iniFilePages.Save();
                    iniFileElements.Save();

                    // Supprimer les anciens fichiers
                    foreach (string s in fichiersASupprimer)
                    {
                        try
                        {
                            // Each failed delete, such as a file in use or a path that names a
                            // folder, is ignored so the remaining files are still tried.
                            File.Delete(s);
                        }
                        catch
                        {
                            // Ignorer l'erreur
                        }
                    }
                    // Emptied so a later save does not try these paths again.
                    fichiersASupprimer.Clear();
                }
                bouttonModifierElement.Visibility = Visibility.Visible;
                bouttonSupprimerElement.Visibility = Visibility.Visible;

                // Jouer le son
                SystemSounds.Question.Play();

                msgBox = new MsgBox();
                msgBox.OK_ANNULER = true;
                msgBox.IMAGE_SOURCE = @"/Images/pixabay-warning-sign-30915_640.png";
                msgBox.TITRE = Messages.SURS_QUESTION;
                msgBox.MESSAGE = Messages.MODE_VISITEUR_ATTENTION;

                // With the visitor-mode box ticked, the user must confirm. Cancelling skips the
                // Configuration state but keeps the save already done above.
                if (checkboxValiderConfiguration.IsChecked == true)
                {
                    if (msgBox.ShowDialog() == false)
                    {
                        return;
                    }
                }
                // Enregistrer l'état de la configuration pour chaque catégorie
                foreach (string d in Directory.GetDirectories(DalleLin, "*_elements"))
                {
                    // Every category folder, not only the loaded one, gets the same Configuration
                    // value: "terminée" when the checkbox is ticked, "en cours" otherwise.
                    string categorie = new DirectoryInfo(d).Name;
                    categorie = categorie.Substring(0, categorie.Length - 9);

                    IniFile iniFileCategorie = new IniFile(Path.Combine(DalleLin, categorie + ".ini"));
                    iniFileCategorie.SetValue("Infos categorie", "Configuration", checkboxValiderConfiguration.IsChecked == true ? "terminée" : "en cours");
                    iniFileCategorie.Save();

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 21", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ListBoxElements_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Double-clicking an element does the same as the Modifier element button.
                BouttonModifierElement_Click(null, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 22", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BouttonAjouterAudio_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Obliger de selectionner un element
                if (listBoxElements.SelectedIndex == -1)
                {
                    // Jouer le son
                    SystemSounds.Exclamation.Play();

                    // Audio, video and form choices apply to one element, so an element must be
                    // selected; the handler returns when the box is closed with true.
                    msgBox = new MsgBox();
                    msgBox.OK_ANNULER = false;
                    msgBox.IMAGE_SOURCE = @"/Images/pixabay-sign-36071_640.png";
                    msgBox.TITRE = Messages.EXCLAMATION;
                    msgBox.MESSAGE = Messages.VEUILLEZ_SEL_ELEMENT;
                    if (msgBox.ShowDialog() == true)
                    {
                        return;
                    }
                }

                frame.Visibility = Visibility.Visible;

                // Récupérer le nom du dossier de la catégorie
                string categorie = ((listBoxPages.Tag as Collection<string>).ElementAt(0));

                // PageAjouterAudio gets the category name, the selected page's index and, by ref,
                // the element list.
                frame.Navigate(new PageAjouterAudio(frame, categorie, listBoxPages.SelectedIndex, ref listBoxElements));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 23", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BouttonAjouterVideo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Obliger de selectionner un element
                if (listBoxElements.SelectedIndex == -1)
                {
                    // Jouer le son
                    SystemSounds.Exclamation.Play();

                    msgBox = new MsgBox();
                    msgBox.OK_ANNULER = false;
                    msgBox.IMAGE_SOURCE = @"/Images/pixabay-sign-36071_640.png";
                    msgBox.TITRE = Messages.EXCLAMATION;
                    msgBox.MESSAGE = Messages.VEUILLEZ_SEL_ELEMENT;
                    if (msgBox.ShowDialog() == true)
                    {
                        return;
                    }
                }

                frame.Visibility = Visibility.Visible;

                // Récupérer le nom du dossier de la catégorie
                string categorie = ((listBoxPages.Tag as Collection<string>).ElementAt(0));

                // Same arguments as the audio page.
                frame.Navigate(new PageAjouterVideo(frame, categorie, listBoxPages.SelectedIndex, ref listBoxElements));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 24", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BouttonAjouterFormulaire_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Obliger de selectionner un element
                if (listBoxElements.SelectedIndex == -1)
                {
                    // Jouer le son
                    SystemSounds.Exclamation.Play();

                    msgBox = new MsgBox();
                    msgBox.OK_ANNULER = false;
                    msgBox.IMAGE_SOURCE = @"/Images/pixabay-sign-36071_640.png";
                    msgBox.TITRE = Messages.EXCLAMATION;
                    msgBox.MESSAGE = Messages.VEUILLEZ_SEL_ELEMENT;
                    if (msgBox.ShowDialog() == true)
                    {
                        return;
                    }
                }

                frame.Visibility = Visibility.Visible;

                // Récupérer le nom du dossier de la catégorie
                string categorie = ((listBoxPages.Tag as Collection<string>).ElementAt(0));

                // Besides the arguments the audio and video pages get, PageChoixFormulaire also
                // receives the tab control.
                frame.Navigate(new PageChoixFormulaire(this._tab, frame, categorie, listBoxPages.SelectedIndex, ref listBoxElements));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageConfCategories : 25", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
