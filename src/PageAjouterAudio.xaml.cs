using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;

namespace DalleLin
{
    /// <summary>
    /// The audio twin of PageAjouterVideo: choose, remove, listen to and save an element's sound
    /// </summary>
    public partial class PageAjouterAudio : Page
    {
        string DalleLin = Path.Combine("C:\\", "DalleLin");

        private Frame _frame;   // Frame de la page
        private ListBox _listbox;   // Liste des éléments
        private string _categorie;  // Nom de la catégorie

        // Both paths are held until save, so leaving without saving changes no files.
        private string fichier_a_copier = null;     // Nom du fichier à copier
        private string fichier_a_supprimer = null;  // Nom du fichier à supprimer

        private int _numeroPage;  // Numéro de la page

        public Config config;

        private bool _audioModifie = false;
        private bool _ecouter = false;

        private DispatcherTimer _timer;  // Mise à jour du temps, une seule par page

        public PageAjouterAudio(Frame frame, string categorie, int numeroPage, ref ListBox listbox)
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

                tbTitreInfoBulle.Text = Messages.AJOUTER_AUDIO;
                LabelChoisirAudio.Content = Messages.CHOISIR;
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

                    textboxNom.Text = Path.GetFileName(element.Audio);

                    // An empty Audio leaves the page in add mode with the choose and close labels.
                    if (textboxNom.Text.Length > 0)
                    {
                        tbTitreInfoBulle.Text = Messages.MODIFIER_AUDIO;
                        LabelChoisirAudio.Content = Messages.SUPPRIMER;
                        LabelEnregistrer.Content = Messages.VOIR;

                        // element.Audio is relative to the categories folder
                        if (File.Exists(Path.Combine(DalleLin, element.Audio)))
                        {
                            mediaPlayer.Source = new Uri(Path.Combine(DalleLin, element.Audio));
                            // Pause opens the media without playing, so the timer can read its length
                            mediaPlayer.Pause();
                            _ecouter = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageAjouterAudio : 01", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void TextboxNom_TextChanged(object sender, TextChangedEventArgs e)
        {
            _audioModifie = true;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Setting textboxNom.Text in the constructor raises TextChanged: only user changes count
                _audioModifie = false;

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
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageAjouterAudio : 02", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            _timer.Stop();
        }

        /// <summary>
        /// Bouton choisir/supprimer le son (selon contexte)
        /// </summary>
        private void BtnChoisirAudio_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (textboxNom.Text.Length > 0)   // Il y a un son à supprimer
                {
                    _audioModifie = false;
                    _ecouter = false;

                    LabelChoisirAudio.Content = Messages.CHOISIR;
                    LabelEnregistrer.Content = Messages.ENREGISTRER;

                    // Deleted on save, and only if no other element still uses it; a sound picked
                    // but not yet saved is no longer copied
                    fichier_a_supprimer = Path.Combine(DalleLin, _categorie + "_elements", textboxNom.Text);
                    fichier_a_copier = null;

                    textboxNom.Text = "";

                    // Closed so the removed file is no longer open when saving deletes it
                    mediaPlayer.Stop();
                    mediaPlayer.Close();
                }
                else  // Il faut ajouter un son
                {
                    OpenFileDialog dlg = new OpenFileDialog();
                    dlg.Filter = "Audio Files(*.MP3;*.WAV;*.WMA;*.AAC;*.M4A;*.MID;*.MIDI;*.AIF;*.AIFF;*.AU;*.SND)|*.MP3;*.WAV;*.WMA;*.AAC;*.M4A;*.MID;*.MIDI;*.AIF;*.AIFF;*.AU;*.SND|All files (*.*)|*.*";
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

                            LabelChoisirAudio.Content = Messages.SUPPRIMER;
                            LabelEnregistrer.Content = Messages.VOIR;

                            _audioModifie = true;
                            _ecouter = true;

                            fichier_a_copier = dlg.FileName;
                        }

                        textboxNom.Text = Path.GetFileName(dlg.FileName);
                        Application.Current.Properties["dossier_en_cours"] = Path.GetDirectoryName(dlg.FileName);
                    }
                }
                textboxNom.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageAjouterAudio : 03", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Mise à jour du temps
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // NaturalDuration has no TimeSpan until the media has opened
                if (mediaPlayer.Source != null && mediaPlayer.NaturalDuration.HasTimeSpan)
                {
                    LabelTime.Content = String.Format("{0} / {1}", mediaPlayer.Position.ToString(@"mm\:ss"), mediaPlayer.NaturalDuration.TimeSpan.ToString(@"mm\:ss"));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageAjouterAudio : 04", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Bouton enregistrer/écouter le son (selon contexte)
        /// </summary>
        private void BouttonEnregistrer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // While _ecouter is set, a click only plays the sound; the next click saves and closes.
                if (_ecouter)
                {
                    mediaPlayer.Play();

                    LabelEnregistrer.Content = _audioModifie ? Messages.ENREGISTRER : Messages.FERMER;

                    textboxNom.Focus();
                    _ecouter = false;
                }
                else
                {
                    // The player is closed before any file work, as it may hold the file open
                    mediaPlayer.Stop();
                    mediaPlayer.Close();

                    // Efface le fichier si plus utilisé
                    if (File.Exists(fichier_a_supprimer))
                    {
                        // The selected element is left out: its own old reference does not keep the file
                        bool fichiertoujoursutilise = false;
                        foreach (Element element in _listbox.Items)
                        {
                            if (element != _listbox.SelectedItem && Path.GetFileName(fichier_a_supprimer) == Path.GetFileName(element.Audio))
                            {
                                fichiertoujoursutilise = true;
                            }
                        }
                        // Deleted before the copy, so a fresh copy of the same name survives
                        if (!fichiertoujoursutilise)
                        {
                            File.Delete(fichier_a_supprimer);
                        }
                    }

                    // Copier le fichier dans le dossier des éléments
                    string FichierDestination = "";
                    string NomFichier = "";
                    if (File.Exists(fichier_a_copier))
                    {
                        NomFichier = Path.GetFileName(fichier_a_copier);
                        FichierDestination = Path.Combine(DalleLin, _categorie + "_elements", NomFichier);
                        // File.Copy cannot copy a file onto itself; a failed copy is shown and
                        // nothing is saved, the page stays open to try again
                        if (fichier_a_copier != FichierDestination)
                        {
                            try
                            {
                                File.Copy(fichier_a_copier, FichierDestination, true);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "PageAjouterAudio : 06", MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }
                        }
                    }

                    // Section "<categorie> <page + 1 on two digits><letter>", Numero 1 giving 'a'
                    if (_audioModifie)
                    {
                        Element element = (_listbox.SelectedItem as Element);
                        // FichierDestination stays empty after a removal, so the sound is cleared
                        element.Audio = File.Exists(FichierDestination) ? Path.Combine(_categorie + "_elements", NomFichier) : "";
                        // Réinitialiser la liste
                        _listbox.Items.Refresh();

                        char lettreElement = (char)(element.Numero + 96);
                        IniFile ini = new IniFile(Path.Combine(DalleLin, _categorie + "_elements.ini"));
                        ini.SetValue(_categorie + " " + (_numeroPage + 1).ToString("D2") + lettreElement, "Audio", element.Audio);
                        ini.Save();
                    }

                    // Hiding the frame is what closes the page.
                    _timer.Stop();
                    _frame.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageAjouterAudio : 05", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
