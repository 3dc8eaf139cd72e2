using System;
using System.Windows;
using System.Windows.Input;

namespace DalleLin
{
    /// <summary>
    /// The picture of an element, full screen; a touch or a click closes it.
    /// </summary>
    public partial class frmZoom : Window
    {
        public frmZoom(MainWindow.Picto picto)
        {
            InitializeComponent();

            try
            {
                imageZoom.Source = picto.Image;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmZoom : 01", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        // A touch comes here too, as a mouse event
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Application.Current.Properties["utilisateur_actif"] = DateTime.Now;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmZoom : 02", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
