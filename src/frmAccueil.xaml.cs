/*
 * Builds the home screen's category buttons from the folders of the categories folder, and on a
 * touch hands the chosen category to the owning MainWindow, then hides itself. The constructor
 * sets the flow direction and calls RechargerConfiguration, which can be called again to rebuild
 * every button from the current configuration. Each category is found by a folder named
 * "<name>_elements"; its title and picture come from the [Infos categorie] section of <name>.ini
 * beside that folder.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DalleLin
{
    /// <summary>
    /// The home screen, owned by MainWindow: one button per category; a touch shows its first page.
    /// </summary>
    public partial class frmAccueil : Window
    {
        public frmAccueil()
        {
            InitializeComponent();

            try
            {
                if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ar")
                {
                    FlowDirection = FlowDirection.RightToLeft;
                }

                RechargerConfiguration();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmAccueil : 01", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Builds the category buttons anew from the configuration.
        /// </summary>
        public void RechargerConfiguration()
        {
            try
            {
                Config config = (Config)Application.Current.Properties["config"];
                string dossier = config.Configuration.CheminCategories;

                // Cleared before the folder check, so a missing folder leaves an empty panel
                // rather than the buttons of the previous load.
                panelCategories.Children.Clear();
                if (!Directory.Exists(dossier))
                {
                    return;
                }

                foreach (string d in Directory.GetDirectories(dossier, "*_elements"))
                {
                    string categorie = new DirectoryInfo(d).Name;
                    // "Pizzas_elements" gives "Pizzas"
                    categorie = categorie.Substring(0, categorie.Length - 9);

                    IniFile iniFileCategorie = new IniFile(Path.Combine(dossier, categorie + ".ini"));

                    StackPanel sp = new StackPanel();
                    sp.Children.Add(new Image()
                    {
                        Source = MainWindow.ChargerImage(Path.Combine(dossier, iniFileCategorie.GetValue("Infos categorie", "Image"))),
                        Height = 200,
                        Stretch = Stretch.Uniform
                    });
                    // Tabs in the stored title are line breaks
                    sp.Children.Add(new TextBlock()
                    {
                        Text = iniFileCategorie.GetValue("Infos categorie", "Titre").Replace("\t", "\r\n"),
                        FontFamily = new FontFamily(config.Configuration.Accueil.titre_fonte),
                        FontSize = config.Configuration.Accueil.titre_taille,
                        TextAlignment = TextAlignment.Center,
                        HorizontalAlignment = HorizontalAlignment.Center
                    });

                    Button bt = new Button();
                    bt.Style = this.FindResource(ToolBar.ButtonStyleKey) as Style;
                    bt.Content = sp;
                    bt.Foreground = Brushes.White;
                    // Thickness takes left, top, right, bottom: only the left gap comes from
                    // EspaceDevant2, the other three are fixed at 10.
                    bt.Margin = new Thickness(config.Configuration.EspaceDevant2, 10, 10, 10);
                    // categorie is declared inside the loop, so each handler captures its own
                    // category name, not the last one of the loop.
                    bt.Click += (ss, ee) =>
                    {
                        try
                        {
                            // The touch is recorded as activity in the shared application
                            // properties, as the form and zoom windows do on a touch.
                            Application.Current.Properties["utilisateur_actif"] = DateTime.Now;

                            // The category is loaded before its first page (index 0) is shown;
                            // Owner must be the MainWindow, or the cast throws and the catch below
                            // reports it.
                            MainWindow.ChargerCategorie(categorie);
                            ((MainWindow)Owner).AfficherPage(0);
                            // Hidden, not closed, so the same window and its buttons can be shown
                            // again.
                            Hide();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "frmAccueil : 03", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    };
                    panelCategories.Children.Add(bt);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmAccueil : 02", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
