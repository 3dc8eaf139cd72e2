/*
 * Checks that each shipped theme file loads with its expected icons, forms and shadows and keeps
 * edited values through a save and a reload, and that the sample forms file holds every form type
 * in each supported language.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using DalleLin;
using Xunit;

public class ConfigTests
{
    /// <summary>
    /// Shipped files are read from the test output folder, so they must be copied beside the test
    /// assembly.
    /// </summary>
    private static string Livre(string nom) => Path.Combine(AppContext.BaseDirectory, nom);

    [Theory]
    [InlineData("Classique")]
    [InlineData("Nuit")]
    public void Chaque_theme_livre_se_charge_et_se_sauve(string nom)
    {
        string fichier = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
        // The theme is copied to a random temporary file so that Save changes the copy, not the
        // shipped file.
        File.Copy(Livre(nom + ".xml"), fichier);
        Config config = new Config(fichier);
        Assert.Equal(nom, config.Configuration.Nom);
        Assert.Equal(13, config.Configuration.Icones.Length);
        Assert.Equal(4, config.Configuration.Formulaires.Length);
        Assert.Equal(3, config.Configuration.Ombres.Length);
        Assert.Equal(new[] { "Reservation", "Contact", "Sondage", "Achat" }, Array.ConvertAll(config.Configuration.Formulaires, f => f.TypeFormulaire));
        Assert.StartsWith("pack://application:,,,/Images/pixabay-calendar", config.Configuration.Icones[0].Chemin);

        config.Configuration.CheminCategories = @"D:\Menus";
        config.Configuration.Montrer = Montrer.Categorie;
        config.Configuration.PresentationDelai = 30;
        config.Configuration.Menu.titre_fonte = "Arial";
        config.Save();

        // A new Config reads the file back from disk, so the asserts below test what Save wrote
        // rather than the object in memory.
        Config relu = new Config(fichier);
        Assert.Equal(@"D:\Menus", relu.Configuration.CheminCategories);
        Assert.Equal(Montrer.Categorie, relu.Configuration.Montrer);
        Assert.Equal(30, relu.Configuration.PresentationDelai);
        Assert.Equal("Arial", relu.Configuration.Menu.titre_fonte);
        // The fourth form, Achat by the order checked above, must keep its whole field list
        // through the round trip.
        Assert.Equal(config.Configuration.Formulaires[3].Champs, relu.Configuration.Formulaires[3].Champs);
        File.Delete(fichier);
    }

    [Theory]
    [InlineData("fr")]
    [InlineData("en")]
    [InlineData("es")]
    [InlineData("ar")]
    public void Les_formulaires_exemples_existent_dans_chaque_langue(string langue)
    {
        // The query of PageConfGenerale's language change
        XmlDocument xdoc = new XmlDocument();
        xdoc.Load(Livre("Formulaires_exemples.xml"));
        XmlSerializer deserializer = new XmlSerializer(typeof(Config.Formulaire));
        foreach (string type in new[] { "Reservation", "Contact", "Sondage", "Achat" })
        {
            // Picks, under the language's node, the Formulaire whose TypeFormulaire child equals
            // the type, as in
            // "descendant::Langues/fr/Formulaires/Formulaire[TypeFormulaire='Contact']".
            XmlNode n = xdoc.SelectSingleNode(@"descendant::Langues/" + langue + "/Formulaires/Formulaire[TypeFormulaire='" + type + "']");
            Assert.NotNull(n);
            Config.Formulaire formulaire = deserializer.Deserialize(new XmlNodeReader(n)) as Config.Formulaire;
            Assert.Equal(type, formulaire.TypeFormulaire);
            Assert.False(string.IsNullOrEmpty(formulaire.Titre));
            Assert.NotEmpty(formulaire.Champs);
        }
    }
}
