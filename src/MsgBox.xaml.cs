/*
 * Shows a modal confirmation box: callers fill the four public fields, and Loaded copies them into
 * the title, message, image and button labels. Clicking a button sets DialogResult, which closes
 * the window and becomes the value returned by ShowDialog.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;

namespace DalleLin
{
    /// <summary>
    /// The confirmation box of the settings screens. The callers set the four members after
    /// construction and before ShowDialog, so they are applied on Loaded.
    /// </summary>
    public partial class MsgBox : Window
    {
        public bool OK_ANNULER;     // Shows the Annuler button
        public string IMAGE_SOURCE; // Path of a resource image, such as "/Images/x.png"
        public string TITRE;
        public string MESSAGE;

        public MsgBox()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Arabic as the UI culture mirrors the whole layout, buttons included.
                if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ar")
                    this.FlowDirection = FlowDirection.RightToLeft;
                this.Title = TITRE;
                tbMessage.Text = MESSAGE;
                image.Source = new BitmapImage(new Uri("pack://application:,,," + IMAGE_SOURCE));
                btnOK.Content = Messages.OK;
                btnAnnuler.Content = Messages.ANNULER;
                // Collapsed, unlike Hidden, frees the button's space, leaving OK alone.
                btnAnnuler.Visibility = OK_ANNULER ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                // The numbered caption tells which handler failed, here Loaded.
                MessageBox.Show(ex.Message, "MsgBox : 01", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // WPF throws here unless the window was opened with ShowDialog; the catch reports
                // that.
                this.DialogResult = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "MsgBox : 02", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BtnAnnuler_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.DialogResult = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "MsgBox : 03", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
