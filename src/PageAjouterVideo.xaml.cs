using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Windows.Interop;

namespace DalleLin
{
    /// <summary>
    /// Logique d'interaction pour PageAjouterVideo.xaml
    /// </summary>
    public partial class PageAjouterVideo : Page
    {
        #region Variables Globales

        string DalleLin = Path.Combine("C:\\", "DalleLin");

        private Frame _frame;   // Frame de la page
        private ListBox _listbox;   // Liste des éléments
        private string _categorie;  // Nom de la catégorie
        private string _nouvelleVideo;  // Adresse de la video choisie

        /// <summary>
        /// Both paths are held until save, so leaving without saving changes no files.
        /// </summary>
        private string fichier_a_copier = null;     // Nom du fichier à copier dans le dossier des éléments
        private string fichier_a_supprimer = null;  // Nom du fichier à supprimer du dossier des éléments

        private int _numeroPage;  // Numéro de la page

        public Config config;

        private bool _videoModifiee = false;
        private bool _voir = false;

        private DispatcherTimer _timer;  // Mise à jour du temps, une seule par page

        #endregion

        #region Constructeurs

        public PageAjouterVideo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructeur de la page ajouter video
        /// </summary>
        /// <param name="frame">Référence à la Frame contenant cette page</param>
        /// <param name="categorie">Nom de la catégorie des éléments</param>
        /// <param name="numeroPage">Numero de la Page</param>
        /// <param name="listbox">Rférence à la Listbox contenant les éléments du restaurant</param>
        public PageAjouterVideo(Frame frame, string categorie, int numeroPage, ref ListBox listbox)
        {
            InitializeComponent();
            try
            {
                // recupère langue utilisateur
                string Langue = Application.Current.Properties["Langue"].ToString(); if (Langue == "ar") ArabicCheckBox.IsChecked = true; else ArabicCheckBox.IsChecked = false;
                // Si langue arabe affichage de droite à gauche
                if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ar")
                {
                    this.FlowDirection = FlowDirection.RightToLeft;
                }

                // Récupère la config
                config = (Config)Application.Current.Properties["config"];
                // The C:\DalleLin default stays in use only if an exception is thrown before this
                // line.
                DalleLin = config.Configuration.CheminCategories;

                // Afficher infobulle
                tbTitreInfoBulle.Text = Messages.AJOUTER_VIDEO;
                LabelChoisirVideo.Content = Messages.CHOISIR;
                LabelEnregistrer.Content = Messages.FERMER;
                LabelNom.Content = Messages.NOM + " :";

                _frame = frame;
                _listbox = listbox;
                _categorie = categorie;
                _numeroPage = numeroPage;

                // Récupère les infos de l'élément à modifier
                if (listbox.SelectedItem != null)
                {
                    Element element = (listbox.SelectedItem as Element);

                    textboxNom.Text = System.IO.Path.GetFileName(element.Video);

                    // An empty Video leaves the page in add mode with the choose and close labels.
                    if (textboxNom.Text.Length > 0)
                    {
                        // Changer les textes
                        tbTitreInfoBulle.Text = Messages.MODIFIER_VIDEO;
                        LabelChoisirVideo.Content = Messages.SUPPRIMER;
                        LabelEnregistrer.Content = Messages.VOIR;

                        // element.Video is relative to the categories folder, so it is combined
                        // with that root before checking and loading it.
                        if (File.Exists(Path.Combine(this.DalleLin, element.Video)))
                        {
                            mediaPlayer.Source = new Uri(Path.Combine(this.DalleLin, element.Video));
                            // With LoadedBehavior Manual, nothing opens until Play or Pause. Pause
                            // opens the media, so the timer can read NaturalDuration without
                            // starting playback.
                            mediaPlayer.Pause();

                            image.Visibility = Visibility.Hidden;

                            _voir = true;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "PageAjouterVideo : 01", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        #endregion

        #region Destructeur

        ~PageAjouterVideo()
        {
        }

        #endregion
        private void TextboxNom_TextChanged(object sender, TextChangedEventArgs e)
        {
            _videoModifiee = true;
        }

        /// <summary>
        /// Chargement de la page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Setting textboxNom.Text in the constructor raises TextChanged, so the flag is
                // reset here to reflect user changes only.
                _videoModifiee = false;

                // Gestion du timer: created once, started again when the page is loaded again,
                // stopped when it is unloaded or closed
                if (_timer == null)
                {
                    _timer = new DispatcherTimer();
                    _timer.Interval = TimeSpan.FromSeconds(1);
                    _timer.Tick += timer_Tick;
                }
                _timer.Start();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "PageAjouterVideo : 02", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            _timer.Stop();
        }

        /// <summary>
        /// Bouton choisir/supprimer la video (selon contexte)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnChoisirVideo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A non-empty name means a video is attached, so this button acts as remove;
                // otherwise it opens the file dialog.
                if (textboxNom.Text.Length > 0)   // Il y a une video à supprimer
                {
                    _videoModifiee = false;
                    _voir = false;

                    LabelChoisirVideo.Content = Messages.CHOISIR;
                    LabelEnregistrer.Content = Messages.ENREGISTRER;

                    // The file is only recorded here; it is deleted on save, and only if no other
                    // element still uses it. A video picked but not yet saved is no longer copied.
                    fichier_a_supprimer = Path.Combine(DalleLin, _categorie + "_elements", textboxNom.Text);
                    fichier_a_copier = null;

                    textboxNom.Text = "";

                    image.Visibility = Visibility.Visible;

                    // The player is closed here as well, so the removed video is no longer open
                    // when saving tries to delete it.
                    mediaPlayer.Stop();
                    mediaPlayer.Close();
                }
                else  // Il faut ajouter une video
                {
                    OpenFileDialog dlg = new OpenFileDialog();
                    dlg.Filter = "Video Files(*.ASF;*.AVI;*.DIVX;*.M1V;*.M2T;*.M2TS;*.M2V;*.MOD;*.MOV;*.MP4;*.MPA;*.MPE;*.MPEG;*.MPG;*.MTS;*.TS;*.TTS;*.VOB;*.WM;*.WMV)|*.ASF;*.AVI;*.DIVX;*.M1V;*.M2T;*.M2TS;*.M2V;*.MOD;*.MOV;*.MP4;*.MPA;*.MPE;*.MPEG;*.MPG;*.MTS;*.TS;*.TTS;*.VOB;*.WM;*.WMV;|All files (*.*)|*.*";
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
                            mediaPlayer.Source = new Uri(dlg.FileName);
                            mediaPlayer.Pause();

                            LabelChoisirVideo.Content = Messages.SUPPRIMER;
                            LabelEnregistrer.Content = Messages.VOIR;

                            _videoModifiee = true;
                            _voir = true;

                            fichier_a_copier = dlg.FileName;
                        }

                        textboxNom.Text = System.IO.Path.GetFileName(dlg.FileName);
                        _nouvelleVideo = dlg.FileName;
                        // The folder is remembered so the next dialog opens where the user last
                        // picked a file.
                        Application.Current.Properties["dossier_en_cours"] = Path.GetDirectoryName(_nouvelleVideo);
                    }
                }
                textboxNom.Focus();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "PageAjouterVideo : 03", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        /// <summary>
        /// Mise à jour du time
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (mediaPlayer.Source != null)
                {
                    // NaturalDuration has no TimeSpan until the media has opened; until then the
                    // label keeps its previous text.
                    if (mediaPlayer.NaturalDuration.HasTimeSpan)
                    {
                        LabelTime.Content = String.Format("{0} / {1}", mediaPlayer.Position.ToString(@"mm\:ss"), mediaPlayer.NaturalDuration.TimeSpan.ToString(@"mm\:ss"));
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "PageAjouterVideo : 04", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        /// <summary>
        /// Bouton enregistrer/vôir video (selon contexte)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BouttonEnregistrer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The second button has two steps. While _voir is set, a click only plays the
                // preview and relabels the button; the next click saves and closes.
                if (_voir)
                {
                    mediaPlayer.Play();

                    image.Visibility = Visibility.Hidden;

                    // Modifie texte du bouton
                    LabelEnregistrer.Content = _videoModifiee ? Messages.ENREGISTRER : Messages.FERMER;

                    textboxNom.Focus();
                    _voir = false;
                }
                else
                {
                    // Enlever la video
                    mediaPlayer.Stop();
                    // The player is closed before any file work, because the file being deleted or
                    // overwritten may be the one it has open.
                    mediaPlayer.Close();

                    // Efface le fihcier si plus utilisé
                    if (File.Exists(fichier_a_supprimer))
                    {
                        // Recherche si le fichier est utilisé
                        bool fichiertoujoursutilise = false;
                        // The selected element is left out so that its own old reference does not
                        // keep the file alive. Files match by name only, because every element's
                        // video sits in the same category folder.
                        foreach (Element element in _listbox.Items)
                        {
                            if (element != _listbox.SelectedItem)
                            {
                                if (System.IO.Path.GetFileName(fichier_a_supprimer) == System.IO.Path.GetFileName(element.Video))
                                {
                                    fichiertoujoursutilise = true;
                                }
                            }
                        }
                        // Supprimer le fichier s'il n'est plus utilisé
                        if (!fichiertoujoursutilise)
                        {
                            // Deletion runs before the copy, so if the removed name is picked
                            // again, the fresh copy is not the file that gets deleted.
                            File.Delete(fichier_a_supprimer);
                        }
                    }

                    //Copier le fichier dans le dossier des éléments
                    string FichierDestination = "";
                    string NomFichier = "";
                    if (fichier_a_copier != null)
                    {
                        if (File.Exists(fichier_a_copier))
                        {
                            NomFichier = System.IO.Path.GetFileName(fichier_a_copier);
                            FichierDestination = Path.Combine(DalleLin, _categorie + "_elements", NomFichier);
                            // Skipped when the chosen file is already the destination, since
                            // File.Copy cannot copy a file onto itself. A failed copy is shown and
                            // nothing is saved: the page stays open, so saving can be tried again.
                            if (fichier_a_copier != FichierDestination)
                            {
                                try
                                {
                                    File.Copy(fichier_a_copier, FichierDestination, true);
                                }
                                catch (Exception err)
                                {
                                    MessageBox.Show(err.Message, "PageAjouterVideo : 06", MessageBoxButton.OK, MessageBoxImage.Error);
                                    return;
                                }
                            }

                        }
                    }

                    // The INI section name is the category, a space, the page number plus one in
                    // two digits, then the element letter (Numero + 96, so 1 gives 'a' and 2 gives
                    // 'b'); for page index 0 and element 2 of "Boissons" the section is "Boissons
                    // 01b".
                    if (_videoModifiee)
                    {
                        // Modifier les infos de l'élément
                        Element element = (_listbox.SelectedItem as Element);
                        // FichierDestination stays empty when nothing was copied, as after a
                        // removal, and File.Exists("") is false, so the element's video is
                        // cleared.
                        if (File.Exists(FichierDestination))
                        {
                            element.Video = Path.Combine(_categorie + "_elements", NomFichier);
                        }
                        else
                        {
                            element.Video = "";
                        }
                        // Réinitialiser la liste
                        _listbox.Items.Refresh();

                        // Convertir numéro (1 = a ; 2 = b) etc..
                        char lettreElement = (char)(element.Numero + 96);

                        // Récupère le fichier de configuration
                        IniFile ini = new IniFile(Path.Combine(DalleLin, _categorie + "_elements.ini"));

                        // Mettre à jour
                        ini.SetValue(_categorie + " " + (_numeroPage + 1).ToString("D2") + lettreElement, "Video",  File.Exists(FichierDestination) ? Path.Combine(_categorie + "_elements", NomFichier) : "");
                        ini.Save();
                    }
                    else if (File.Exists(FichierDestination))
                    {
                        // Convertir numéro (1 = a ; 2 = b) etc..
                        char lettreElement = (char)((_listbox.SelectedItem as Element).Numero + 96);

                        // Récupère le fichier de configuration
                        IniFile ini = new IniFile(Path.Combine(DalleLin, _categorie + "_elements.ini"));

                        // Mettre à jour
                        ini.SetValue(_categorie + " " + (_numeroPage + 1).ToString("D2") + lettreElement, "Video", Path.Combine(_categorie + "_elements", NomFichier));
                        ini.Save();
                    }

                    // Hiding the frame is what closes the page.
                    _timer.Stop();
                    _frame.Visibility = Visibility.Hidden;

                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "PageAjouterVideo : 05", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }
    }
}
