using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Microsoft.Win32;

namespace DalleLin
{
    /// <summary>
    /// Edits a category's title and picture, kept in [Infos categorie] of <categorie>.ini
    /// </summary>
    public partial class PageModifierCategorie : Page
    {
        string DalleLin = Path.Combine("C:\\", "DalleLin");

        private Frame _frame;   // Frame de la page
        private string _categorie;  // Nom de la catégorie
        private TextBlock _txtTitre;    // Titre affiché sous le bouton de la catégorie
        private Image _image;   // Image du bouton de la catégorie
        private string _nouvelleImage;  // Adresse de l'image choisie

        public Config config;

        private bool _categorieModifiee = false;

        public PageModifierCategorie(Frame frame, string categorie, ref TextBlock txtTitre, ref Image image)
        {
            InitializeComponent();
            try
            {
                // recupère langue utilisateur
                string Langue = Application.Current.Properties["Langue"].ToString(); ArabicCheckBox.IsChecked = Langue == "ar";
                // Si langue arabe affichage de droite à gauche
                if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ar")
                {
                    this.FlowDirection = FlowDirection.RightToLeft;
                }

                // Récupère la config
                config = (Config)Application.Current.Properties["config"];
                DalleLin = config.Configuration.CheminCategories;

                tbTitreInfoBulle.Text = Messages.MODIFIER_CATEGORIE;
                LabelTitre.Content = Messages.TITRE + " :";
                LabelImage.Content = Messages.IMAGE + " :";
                LabelChoisirImage.Content = Messages.CHOISIR;

                _frame = frame;
                _categorie = categorie;
                _txtTitre = txtTitre;
                _image = image;

                // The title keeps its line breaks as tabs in the file; the image is relative to
                // the categories folder
                IniFile ini = new IniFile(Path.Combine(DalleLin, categorie + ".ini"));
                textboxTitre.Text = ini.GetValue("Infos categorie", "Titre").Replace("\t", "\r\n");
                string sImage = Path.Combine(DalleLin, ini.GetValue("Infos categorie", "Image"));
                if (File.Exists(sImage))
                {
                    BitmapImage bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.UriSource = new Uri(sImage);
                    bitmapImage.EndInit();
                    this.image.Source = bitmapImage;
                }
                // Set after the title is filled, as its TextChanged switches the label to ENREGISTRER
                LabelEnregistrer.Content = Messages.FERMER;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageModifierCategorie : 01", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Filling the title in the constructor fires TextChanged: only the user's edits count
            _categorieModifiee = false;
        }

        private void TextboxTitre_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                LabelEnregistrer.Content = Messages.ENREGISTRER;
                _categorieModifiee = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageModifierCategorie : 02", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BtnChoisirImage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "Image Files(*.BMP;*.JPG;*.JPEG;*.PNG;*.TIF;*.GIF)|*.BMP;*.JPG;*.JPEG;*.PNG;*.TIF;*.GIF|All files (*.*)|*.*";
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // Reprendre le dernier dossier utilisé
                if (Application.Current.Properties["dossier_en_cours"] != null && Application.Current.Properties["dossier_en_cours"].ToString() != string.Empty)
                {
                    dlg.InitialDirectory = Application.Current.Properties["dossier_en_cours"].ToString();
                }
                if (dlg.ShowDialog() == true)
                {
                    if (File.Exists(dlg.FileName))
                    {
                        BitmapImage bitmapImage = new BitmapImage();
                        bitmapImage.BeginInit();
                        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                        bitmapImage.UriSource = new Uri(dlg.FileName);
                        bitmapImage.EndInit();
                        image.Source = bitmapImage;
                        LabelEnregistrer.Content = Messages.ENREGISTRER;
                        _categorieModifiee = true;
                    }
                    _nouvelleImage = dlg.FileName;
                    Application.Current.Properties["dossier_en_cours"] = Path.GetDirectoryName(_nouvelleImage);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageModifierCategorie : 03", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BouttonEnregistrer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_categorieModifiee)
                {
                    // Other keys of the file (Configuration, Menus) are kept
                    IniFile ini = new IniFile(Path.Combine(DalleLin, _categorie + ".ini"));
                    // Line breaks become tabs, so the title stays on one line of the file
                    string titre = textboxTitre.Text.Replace("\r", "").Replace("\n", "\t");
                    ini.SetValue("Infos categorie", "Titre", titre);

                    // The picture is copied into the categories folder and stored by its file name
                    if (File.Exists(_nouvelleImage))
                    {
                        string fichierDestination = Path.Combine(DalleLin, Path.GetFileName(_nouvelleImage));
                        if (_nouvelleImage != fichierDestination)
                        {
                            File.Copy(_nouvelleImage, fichierDestination, true);
                        }
                        ini.SetValue("Infos categorie", "Image", Path.GetFileName(_nouvelleImage));
                        _image.Source = image.Source;
                    }
                    ini.Save();

                    // Shown as the loader shows it, the Tag keeps the raw title
                    _txtTitre.Text = (titre == "") ? Messages.SANS_TITRE : titre.Replace("\t", "\r\n");
                    _txtTitre.Tag = titre;
                }
                // Hiding the frame is what closes the page.
                _frame.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageModifierCategorie : 04", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
