/*
 * Shows a form of the configuration as a grid with one label and one text box per field, and on
 * sending appends the answers as a new section of Formulaires.ini in the categories folder. The
 * constructor picks the form by its type, builds the rows and wires one shared on-screen keyboard
 * to every box; the send handler then pairs each box with its field by index. Touches anywhere and
 * typing in any box refresh the shared "utilisateur_actif" time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalleLin
{
    /// <summary>
    /// A form of the configuration (Reservation, Contact, Sondage or Achat): its answers are appended
    /// to Formulaires.ini in the categories folder.
    /// </summary>
    public partial class frmFormulaire : Window
    {
        private Config.Formulaire _formulaire;
        // One box per field of Champs, in the same order
        private List<TextBox> _reponses = new List<TextBox>();

        /// <summary>
        /// typeFormulaire is matched exactly against TypeFormulaire, for example "Contact".
        /// </summary>
        public frmFormulaire(string typeFormulaire)
        {
            InitializeComponent();

            try
            {
                if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ar")
                {
                    FlowDirection = FlowDirection.RightToLeft;
                }

                Config config = (Config)Application.Current.Properties["config"];
                // First throws when no form has that type; the catch then shows the error and the
                // window is left with no fields.
                _formulaire = config.Configuration.Formulaires.First(f => f.TypeFormulaire == typeFormulaire);

                txtTitre.Text = _formulaire.Titre;
                btnEnvoyer.Content = Messages.ENVOYER;
                btnAnnuler.Content = Messages.ANNULER;

                //clavier
                var _frmClavier = new frmClavier();
                foreach (string champ in _formulaire.Champs)
                {
                    Label label = new Label() { Content = champ, VerticalAlignment = VerticalAlignment.Center };
                    TextBox box = new TextBox() { Margin = new Thickness(5) };
                    gridChamps.RowDefinitions.Add(new RowDefinition());
                    // The row is the count before this field is added, so field i goes on row i;
                    // with three fields the third lands on row 2, the row added just above.
                    Grid.SetRow(label, _reponses.Count);
                    Grid.SetRow(box, _reponses.Count);
                    Grid.SetColumn(box, 1);
                    // All boxes share one keyboard
                    box.GotFocus += (sss, eee) => { if (config.Configuration.AfficherClavier) _frmClavier.Show(box, false); };
                    // Typing, on the keyboard too, counts as activity
                    box.TextChanged += (sss, eee) => { Application.Current.Properties["utilisateur_actif"] = DateTime.Now; };
                    gridChamps.Children.Add(label);
                    gridChamps.Children.Add(box);
                    _reponses.Add(box);
                }
                // The keyboard goes away with the form
                Closing += (ss, ee) => _frmClavier.Hide();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmFormulaire : 01", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BtnEnvoyer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing is written when every field is empty
                if (_reponses.Any(b => b.Text.Trim().Length > 0))
                {
                    // The configuration is read again at send time to find the categories folder.
                    Config config = (Config)Application.Current.Properties["config"];
                    IniFile iniFile = new IniFile(Path.Combine(config.Configuration.CheminCategories, "Formulaires.ini"));

                    // One section per answer: "Contact 2024-05-01 14:30:00", one key per field
                    string section = _formulaire.TypeFormulaire + " " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    // Champs[i] names the key for box i, which holds because the constructor added
                    // the boxes in the order of Champs; a box holding "12 rue\r\nParis" is stored
                    // as "12 rue Paris", and a lone "\n" simply disappears.
                    for (int i = 0; i < _reponses.Count; i++)
                    {
                        // A line break becomes one space, as the editor pages store texts
                        iniFile.SetValue(section, _formulaire.Champs[i], _reponses[i].Text.Replace("\r", " ").Replace("\n", ""));
                    }
                    iniFile.Save();
                }
                // The form closes even when nothing was written, so sending an empty form acts
                // like cancelling.
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmFormulaire : 02", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BtnAnnuler_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmFormulaire : 03", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Preview events tunnel from the window down, so this runs for a touch anywhere in the
        /// form, on boxes and buttons too, before they handle it.
        /// </summary>
        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Application.Current.Properties["utilisateur_actif"] = DateTime.Now;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmFormulaire : 04", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
