/*
 * A WPF page for either adding an element to a category list or editing the list's selected
 * element, and for saving it to the category's elements INI file. The constructor takes the
 * hosting frame, the list box and an outside image control, and fills the fields when in edit
 * mode. Picking an image or typing sets a dirty flag and relabels the button from close to save.
 * Page_Loaded clears that flag. The save click copies any chosen image into the category's
 * elements folder, writes the INI section and the list entry, then hides the frame.
 */
using Microsoft.Win32;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace DalleLin
{
    public partial class PageAjouterElement : Page
    {
        /// <summary>
        /// Root folder holding each category's INI file and its elements image folder.
        /// </summary>
        string DalleLin = Path.Combine("C:\\", "DalleLin");
        Frame _frame;
        Image _image;
        ListBox _listbox;
        string _categorie;
        string _nouvelleImage;
        int _numeroPage;
        public Config config;
        /// <summary>
        /// Dirty flag: set by typing or picking an image, and cleared on load. Edit mode writes
        /// nothing unless it is set.
        /// </summary>
        bool _elementModifiee;
        /// <summary>
        /// True for add mode. False means the page edits the list box's selected Element.
        /// </summary>
        bool _ajouter;
        public PageAjouterElement()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The frame, list box and outside image are kept so that saving can update the caller's
        /// view and close the page.
        /// </summary>
        public PageAjouterElement(bool ajouter, Frame frame, string categorie, int numeroPage, ref ListBox listbox, ref Image imageElement)
        {
            InitializeComponent();
            try
            {
                //set language
                string Langue = Application.Current.Properties["Langue"].ToString();
                // The checkbox follows the stored language setting, while the flow direction below
                // follows the thread's UI culture instead.
                ArabicCheckBox.IsChecked = Langue == "ar";
                if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ar")
                    this.FlowDirection = FlowDirection.RightToLeft;
                config = (Config)Application.Current.Properties["config"];
                // Replaces the "C:\DalleLin" default. The default remains only if an exception is
                // thrown before this line.
                this.DalleLin = config.Configuration.CheminCategories;
                tbTitreInfoBulle.Text = Messages.AJOUTER_ELEMENT;
                LabelNom.Content = Messages.NOM + " :";
                RadioDescription.Content = Messages.DESCRIPTION;
                RadioTitre.Content = Messages.TITRE;
                LabelImage.Content = Messages.IMAGE + " :";
                LabelChoisirImage.Content = Messages.CHOISIR;
                LabelEnregistrer.Content = Messages.ENREGISTRER;
                _frame = frame;
                _listbox = listbox;
                _image = imageElement;
                _categorie = categorie;
                _numeroPage = numeroPage;
                _ajouter = ajouter;

                // Edit mode needs both a selected item and ajouter false. Otherwise the fields
                // stay empty, as for a new element.
                if (listbox.SelectedItem != null && ajouter == false)
                {
                    tbTitreInfoBulle.Text = Messages.MODIFIER_ELEMENT;
                    Element element = listbox.SelectedItem as Element;
                    textboxNom.Text = element.Nom;
                    textboxDescription.Text = element.Description;
                    textboxTitre.Text = element.Titre;

                    if (File.Exists(element.Image))
                    {
                        BitmapImage bitmapImage = new BitmapImage();
                        bitmapImage.BeginInit();
                        // OnLoad reads the whole file during EndInit, so the image file is not
                        // kept open. Saving may later overwrite or delete that file.
                        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                        bitmapImage.UriSource = new Uri(element.Image);
                        bitmapImage.EndInit();
                        image.Source = bitmapImage;
                    }
                }
                // Set after the text boxes are filled, so the label starts as close even if
                // filling them ran the TextChanged handlers.
                LabelEnregistrer.Content = Messages.FERMER;
                //clavier
                var _frmClavier = new frmClavier();
                // One keyboard window is shared by the three boxes. The setting is read at each
                // focus, so a change to it takes effect without rebuilding the page.
                textboxNom.GotFocus += (sss, eee) => { if (config.Configuration.AfficherClavier) _frmClavier.Show(textboxNom, false); };
                textboxDescription.GotFocus += (sss, eee) => { if (config.Configuration.AfficherClavier) _frmClavier.Show(textboxDescription, false); };
                textboxTitre.GotFocus += (sss, eee) => { if (config.Configuration.AfficherClavier) _frmClavier.Show(textboxTitre, false); };

            }
            catch (Exception ex) { MessageBox.Show(ex.Message, "PageAjouterElement : 01", MessageBoxButton.OK, MessageBoxImage.Error); }


        }

        ~PageAjouterElement()
        {
        }

        private void BtnChoisirImage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                // The first filter limits the list to common image extensions. The second shows
                // every file.
                openFileDialog.Filter = "Image Files(*.BMP;*.JPG;*.JPEG;*.PNG;*.TIF;*.GIF)|*.BMP;*.JPG;*.JPEG;*.PNG;*.TIF;*.GIF|All files (*.*)|*.*";
                openFileDialog.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // The personal folder is only the default. The folder of the last picked image,
                // stored below, takes priority when set.
                if (Application.Current.Properties["dossier_en_cours"] != null
                    && Application.Current.Properties["dossier_en_cours"].ToString() != String.Empty)
                    openFileDialog.InitialDirectory = Application.Current.Properties["dossier_en_cours"].ToString();
                if (openFileDialog.ShowDialog() == true)
                {
                    // A picked path that no longer exists shows the packaged fallback image and
                    // leaves the dirty flag unchanged. At save, File.Exists fails for it, so
                    // nothing is copied.
                    if (File.Exists(openFileDialog.FileName))
                    {
                        BitmapImage bitmapImage = new BitmapImage();
                        bitmapImage.BeginInit();
                        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                        bitmapImage.UriSource = new Uri(openFileDialog.FileName);
                        bitmapImage.EndInit();
                        image.Source = bitmapImage;
                        LabelEnregistrer.Content = Messages.ENREGISTRER;
                        _elementModifiee = true;
                    }
                    else
                    {
                        image.Source = new BitmapImage(new Uri("pack://application:,,,/Images/pixabay-pizza-2068272_640.jpg"));
                    }
                    _nouvelleImage = openFileDialog.FileName;
                    // Kept in application properties, so the next dialog opens in this folder,
                    // even from a new page instance.
                    Application.Current.Properties["dossier_en_cours"] = Path.GetDirectoryName(_nouvelleImage);
                }

            }
            catch (Exception ex) { MessageBox.Show(ex.Message, "PageAjouterElement : 02", MessageBoxButton.OK, MessageBoxImage.Error); }
        }

        private void TextboxNom_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                LabelEnregistrer.Content = Messages.ENREGISTRER;
                _elementModifiee = true;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, "PageAjouterElement : 03", MessageBoxButton.OK, MessageBoxImage.Error); }
        }

        private void TextboxDescription_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                LabelEnregistrer.Content = Messages.ENREGISTRER;
                _elementModifiee = true;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, "PageAjouterElement : 04", MessageBoxButton.OK, MessageBoxImage.Error); }
        }

        private void TextboxTitre_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                LabelEnregistrer.Content = Messages.ENREGISTRER;
                _elementModifiee = true;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, "PageAjouterElement : 06", MessageBoxButton.OK, MessageBoxImage.Error); }
        }

        /// <summary>
        /// Hidden, rather than Collapsed, keeps the title box's layout space while the title option
        /// is off.
        /// </summary>
        private void RadioTitre_Unchecked(object sender, RoutedEventArgs e)
        {
            textboxTitre.Visibility = Visibility.Hidden;
        }

        private void RadioTitre_Checked(object sender, RoutedEventArgs e)
        {
            textboxTitre.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Clears any dirty state left from filling the fields, so only the user's own changes
        /// count.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            _elementModifiee = false;
        }

        private void BouttonEnregistrer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string fichierDestination = "";
                string nomFichier = "";
                // File.Exists returns false for null, so with no image picked, nomFichier and
                // fichierDestination stay empty. For example, picking D:\img\a.png in category X
                // gives <root>\X_elements\a.png.
                if (File.Exists(_nouvelleImage))
                {
                    nomFichier = Path.GetFileName(_nouvelleImage);
                    fichierDestination = Path.Combine(DalleLin, _categorie + "_elements", nomFichier);
                    // Re-picking the image already stored in the elements folder skips the copy,
                    // since copying a file onto itself throws. An existing file of the same name
                    // is overwritten.
                    if (_nouvelleImage != fichierDestination)
                        File.Copy(_nouvelleImage, fichierDestination, true);
                }
                //modifier
                if (_elementModifiee && _ajouter == false)
                {
                    Element element = _listbox.SelectedItem as Element;
                    //image
                    if (File.Exists(_nouvelleImage))
                    {
                        try
                        {
                            // The old image file is removed only when the new one has a different
                            // path. Any failure to delete it is ignored, so the save continues.
                            if (fichierDestination != element.Image && File.Exists(element.Image))
                                File.Delete(element.Image);
                        }
                        catch { }
                        // The Element keeps the full destination path, while the INI entry below
                        // stores the path relative to the root.
                        element.Image = fichierDestination;
                        if (File.Exists(fichierDestination))
                        {
                            BitmapImage bitmapImage = new BitmapImage();
                            bitmapImage.BeginInit();
                            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                            bitmapImage.UriSource = new Uri(fichierDestination);
                            bitmapImage.EndInit();
                            _image.Source = bitmapImage;
                            image.Source = bitmapImage;
                        }
                        else
                        {
                            _image.Source = new BitmapImage(new Uri("pack://application:,,,/Images/pixabay-pizza-2068272_640.jpg"));
                            image.Source = new BitmapImage(new Uri("pack://application:,,,/Images/pixabay-pizza-2068272_640.jpg"));
                        }
                    }
                    element.Nom = textboxNom.Text;
                    // Carriage returns become spaces and line feeds are dropped, so "a\r\nb" is
                    // stored as "a b", keeping each value on one line.
                    element.Titre = textboxTitre.Text.Replace("\r", " ").Replace("\n", "");
                    element.Description = textboxDescription.Text.Replace("\r", " ").Replace("\n", "");
                    // Redraws the list so it shows the Element's changed properties.
                    _listbox.Items.Refresh();
                    //fichier ini
                    char lettre = (char)(element.Numero - 1 + 97);
                    IniFile Ini = new IniFile(Path.Combine(DalleLin, _categorie + "_elements.ini"));
                    Ini.SetValue(_categorie + " " + (_numeroPage + 1).ToString("D2") + lettre, "Nom", textboxNom.Text);
                    Ini.SetValue(_categorie + " " + (_numeroPage + 1).ToString("D2") + lettre, "Titre", textboxTitre.Text.Replace("\r", " ").Replace("\n", ""));
                    Ini.SetValue(_categorie + " " + (_numeroPage + 1).ToString("D2") + lettre, "Description", textboxDescription.Text.Replace("\r", " ").Replace("\n", ""));
                    // The Image key is written only when a new image was copied. Otherwise the
                    // section's existing Image entry is left as it was.
                    if (File.Exists(fichierDestination) && nomFichier != String.Empty)
                    {
                        Ini.SetValue(_categorie + " " + (_numeroPage + 1).ToString("D2") + lettre, "Image", Path.Combine(_categorie + "_elements", nomFichier));
                    }
                    Ini.Save();
                }
                //ajouter
                else if (_ajouter == true)
                {
                    // A new element is saved only if it has an image or at least one non-empty
                    // text field. An all-empty form just closes the page.
                    if (File.Exists(fichierDestination) || textboxTitre.Text != "" || textboxDescription.Text != "" || textboxNom.Text != "")
                    {
                        // The letter comes from the current item count. With 2 items, the letter
                        // is 'c', which matches the Numero of 3 given to the new Element below, so
                        // the section name agrees with the edit path's formula.
                        char lettre = (char)(_listbox.Items.Count + 97);
                        IniFile Ini = new IniFile(Path.Combine(this.DalleLin, _categorie + "_elements.ini"));
                        Ini.SetValue(_categorie + " " + (_numeroPage + 1).ToString("D2") + lettre, "Nom", textboxNom.Text);
                        Ini.SetValue(_categorie + " " + (_numeroPage + 1).ToString("D2") + lettre, "Titre", textboxTitre.Text.Replace("\r", " ").Replace("\n", ""));
                        Ini.SetValue(_categorie + " " + (_numeroPage + 1).ToString("D2") + lettre, "Description", textboxDescription.Text.Replace("\r", " ").Replace("\n", ""));
                        if (nomFichier != String.Empty)
                        {
                            Ini.SetValue(_categorie + " " + (_numeroPage + 1).ToString("D2") + lettre, "Image", Path.Combine(_categorie + "_elements", nomFichier));
                        }
                        Ini.Save();

                        // Adding to the list's source collection is what makes the new element
                        // appear in the list box.
                        ObservableCollection<Element> elements = _listbox.Items.SourceCollection as ObservableCollection<Element>;
                        elements.Add(new Element
                        {
                            Numero = elements.Count + 1,
                            Nom = textboxNom.Text,
                            Image = fichierDestination,
                            Titre = textboxTitre.Text.Replace("\r", " ").Replace("\n", ""),
                            Description = textboxDescription.Text.Replace("\r", " ").Replace("\n", "")
                        });

                        if (File.Exists(fichierDestination))
                        {
                            BitmapImage bitmapImage = new BitmapImage();
                            bitmapImage.BeginInit();
                            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                            bitmapImage.UriSource = new Uri(fichierDestination);
                            bitmapImage.EndInit();
                            // Only the caller's image control is updated here, because the page is
                            // about to be hidden.
                            _image.Source = bitmapImage;
                        }
                        else
                        {
                            _image.Source = new BitmapImage(new Uri("pack://application:,,,/Images/pixabay-pizza-2068272_640.jpg"));
                        }
                    }
                }
                // Runs after any of the branches, so Save always closes the page unless an
                // exception reaches the catch below.
                _frame.Visibility = Visibility.Hidden;

            }
            catch (Exception ex) { MessageBox.Show(ex.Message, "PageAjouterElement : 05", MessageBoxButton.OK, MessageBoxImage.Error); }
        }
    }
}
