/*
 * Prepares the per-user theme file, reads the saved UI language from the registry, loads the theme
 * into a Config and stores it with the shared state in Application.Properties, then shows the main
 * window. The "config", "presentation_en_cours" and "utilisateur_actif" entries are set before
 * MainWindow is built, because its constructor and timers read them. After the window is shown,
 * the categories folder decides whether the configuration window opens above it. Closing that
 * window makes the main window reload the configuration.
 */
using Microsoft.Win32;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;

namespace DalleLin
{
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                // The active theme lives in %AppData%\DalleLin; the first start copies the built-in one
                string dossier = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DalleLin");
                Directory.CreateDirectory(dossier);
                string theme = Path.Combine(dossier, "DalleLin.xml");
                // The copy is made only when the file is absent, so an edited theme survives later
                // starts. If Classique.xml is missing beside the program, File.Copy throws and the
                // catch shows the message instead of any window.
                if (!File.Exists(theme))
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Classique.xml"), theme);

                // Language saved by PageConfGenerale, French by default
                string langue = "fr";
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\DalleLin"))
                {
                    // OpenSubKey returns null when the key was never written, so a first start
                    // keeps "fr".
                    if (key != null && key.GetValue("Langue") != null)
                        langue = key.GetValue("Langue").ToString();
                }
                Properties["Langue"] = langue;
                // GetCultureInfo throws for an unknown name, so a bad saved value stops startup
                // here.
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(langue);

                Config config = new Config(theme);
                Properties["config"] = config;
                Properties["presentation_en_cours"] = false;
                Properties["utilisateur_actif"] = DateTime.Now;

                MainWindow mainWindow = new MainWindow();
                MainWindow = mainWindow;
                mainWindow.Show();

                // Configuration mode: no category yet, or one whose configuration is not finished
                string chemin = config.Configuration.CheminCategories;
                // A missing folder counts as having no category.
                string[] categories = Directory.Exists(chemin) ? Directory.GetDirectories(chemin, "*_elements") : new string[0];
                bool configuration = categories.Length == 0 || categories.Any(d =>
                {
                    string categorie = new DirectoryInfo(d).Name;
                    // Drops the 9-character "_elements" suffix: "Menu_elements" gives "Menu".
                    categorie = categorie.Substring(0, categorie.Length - 9);
                    // A missing .ini or key reads as "" through IniFile.GetValue, so it also
                    // counts as unfinished.
                    return new IniFile(Path.Combine(chemin, categorie + ".ini")).GetValue("Infos categorie", "Configuration") != "terminée";
                });
                if (configuration)
                {
                    frmConfiguration frmConfiguration = new frmConfiguration();
                    frmConfiguration.Owner = mainWindow;
                    // Whatever was changed in the configuration window reaches the main window and
                    // the home screen once it closes.
                    frmConfiguration.Closed += (ss, ee) => mainWindow.RechargerConfiguration();
                    frmConfiguration.Show();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "App : 01", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
