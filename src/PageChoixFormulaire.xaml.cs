using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace DalleLin
{
    /// <summary>
    /// Choice of the form (none or one of the four) offered by the selected element
    /// </summary>
    public partial class PageChoixFormulaire : Page
    {
        string DalleLin = Path.Combine("C:\\", "DalleLin");

        private TabControl _tab;    // Onglets de la fenêtre de configuration
        private Frame _frame;   // Frame de la page
        private ListBox _listbox;   // Liste des éléments
        private string _categorie;  // Nom de la catégorie
        private int _numeroPage;  // Numéro de la page
        private RadioButton[] _choix;   // Index = numéro du formulaire, 0 = aucun

        public Config config;

        public PageChoixFormulaire(TabControl tab, Frame frame, string categorie, int numeroPage, ref ListBox listbox)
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

                tbTitreInfoBulle.Text = Messages.AJOUTER_FORMULAIRE;
                radioAucun.Content = Messages.AUCUN_FORMULAIRE;
                // Forms 1 to 4 are Formulaires[0] to [3]: Reservation, Contact, Sondage, Achat
                tbFormulaire1.Text = config.Configuration.Formulaires[0].Titre;
                tbFormulaire2.Text = config.Configuration.Formulaires[1].Titre;
                tbFormulaire3.Text = config.Configuration.Formulaires[2].Titre;
                tbFormulaire4.Text = config.Configuration.Formulaires[3].Titre;

                _tab = tab;
                _frame = frame;
                _listbox = listbox;
                _categorie = categorie;
                _numeroPage = numeroPage;
                _choix = new RadioButton[] { radioAucun, radioFormulaire1, radioFormulaire2, radioFormulaire3, radioFormulaire4 };

                if (listbox.SelectedItem != null)
                {
                    _choix[(listbox.SelectedItem as Element).Formulaire].IsChecked = true;
                }
                // Set after the preset, whose Checked event switches the label to ENREGISTRER
                LabelEnregistrer.Content = Messages.FERMER;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageChoixFormulaire : 01", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RadioFormulaire_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                LabelEnregistrer.Content = Messages.ENREGISTRER;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageChoixFormulaire : 02", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BouttonEnregistrer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Element element = (_listbox.SelectedItem as Element);
                int formulaire = Array.FindIndex(_choix, r => r.IsChecked == true);
                if (formulaire != element.Formulaire)
                {
                    element.Formulaire = formulaire;
                    // Réinitialiser la liste
                    _listbox.Items.Refresh();
                    // Refresh keeps the selection and raises nothing, and the form picture is set on a change
                    _listbox.RaiseEvent(new SelectionChangedEventArgs(ListBox.SelectionChangedEvent, new object[0], new object[] { element }));

                    // Section "<categorie> <page + 1 on two digits><letter>", Numero 1 giving 'a'
                    char lettreElement = (char)(element.Numero + 96);
                    IniFile ini = new IniFile(Path.Combine(DalleLin, _categorie + "_elements.ini"));
                    ini.SetValue(_categorie + " " + (_numeroPage + 1).ToString("D2") + lettreElement, "Formulaire", formulaire.ToString());
                    ini.Save();
                }
                // Hiding the frame is what closes the page.
                _frame.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageChoixFormulaire : 03", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
