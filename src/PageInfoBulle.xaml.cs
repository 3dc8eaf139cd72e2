using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace DalleLin
{
    /// <summary>
    /// Information bubble: tells how to add categories, shown in a modal window
    /// </summary>
    public partial class PageInfoBulle : Page
    {
        private Frame _frame;   // Frame de la page, contenu de la fenêtre modale

        public PageInfoBulle(Frame frame, string quoi)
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

                tbTitreInfoBulle.Text = Messages.AJOUTER_CATEGORIE;
                tbInfo.Text = string.Format(Messages.INFO_AJOUTER, quoi);
                LabelFermer.Content = Messages.FERMER;

                _frame = frame;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageInfoBulle : 01", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BouttonFermer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Hiding the frame is what closes the page, as in the other editor pages; closing
                // the window that hosts it ends the caller's ShowDialog.
                _frame.Visibility = Visibility.Hidden;
                Window.GetWindow(_frame).Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PageInfoBulle : 02", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
