using System;
using System.Threading;
using System.Windows;

namespace DalleLin
{
    /// <summary>
    /// The configuration window: the general settings and the categories, one tab each.
    /// </summary>
    public partial class frmConfiguration : Window
    {
        public frmConfiguration()
        {
            InitializeComponent();
            try
            {
                ChargerApparence();
                // Both pages are built now: they subscribe to this window's Closing
                frameGeneral.Navigate(new PageConfGenerale(this, tab));
                frameCategories.Navigate(new PageConfCategories(this, tab));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmConfiguration : 01", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Sets the tab headers and the flow direction from the current UI language. PageConfGenerale
        /// calls it after a language change.
        /// </summary>
        public void ChargerApparence()
        {
            try
            {
                tabGeneral.Header = Messages.GENERAL;
                tabCategories.Header = Messages.CATEGORIES;
                this.FlowDirection = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ar" ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmConfiguration : 02", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
