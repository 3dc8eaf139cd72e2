/*
 * Checks that IniFile writes and rereads values, keeps sections and keys in the order they were
 * first set, gives empty strings for null values, missing keys and missing sections, and skips
 * comments and blank lines when parsing.
 */
using System.IO;
using System.Linq;
using DalleLin;
using Xunit;

public class IniFileTests
{
    private static string Fichier() => Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini");

    [Fact]
    public void Les_valeurs_enregistrees_se_relisent()
    {
        string fichier = Fichier();
        IniFile ini = new IniFile(fichier);
        ini.SetValue("Menus", "2", @"Pizzas\p2.jpg");
        ini.SetValue("Infos categorie", "Configuration", "terminée");
        ini.SetValue("Infos categorie", "Titre", "Nos\tpizzas");
        ini.SetValue("Menus", "1", @"Pizzas\p1.jpg");
        ini.SetValue("Pizzas 01a", "Audio", null);
        ini.Save();

        IniFile relu = new IniFile(fichier);
        Assert.Equal("terminée", relu.GetValue("Infos categorie", "Configuration"));
        // A title keeps its tabs: they stand for its line breaks
        Assert.Equal("Nos\tpizzas", relu.GetValue("Infos categorie", "Titre"));
        // "Menus" stays first although its second key was set after "Infos categorie": sections
        // keep the order in which they first appeared.
        Assert.Equal(new[] { "Menus", "Infos categorie", "Pizzas 01a" }, relu.GetSections().Keys.Cast<string>());
        Assert.Equal(new[] { "2", "1" }, relu.GetSection("Menus").Cast<string>());
        // A null value reads back as an empty string, the same as a key or section that was never
        // set.
        Assert.Equal("", relu.GetValue("Pizzas 01a", "Audio"));
        Assert.Equal("", relu.GetValue("Menus", "3"));
        Assert.Equal("", relu.GetValue("Absente", "Titre"));
        Assert.Empty(relu.GetSection("Absente"));
        File.Delete(fichier);
    }

    [Fact]
    public void Les_commentaires_et_lignes_vides_sont_sautes()
    {
        string fichier = Fichier();
        // Holds a leading comment, a blank line, spaces around "=", a commented-out key and a
        // value that itself contains "=".
        File.WriteAllText(fichier, "; menus\n\n[Menus]\n1 = Pizzas\\p1.jpg\n;2=Pizzas\\p2.jpg\nImage=a=b.jpg\n");
        IniFile ini = new IniFile(fichier);
        Assert.Equal(new[] { "1", "Image" }, ini.GetSection("Menus").Cast<string>());
        Assert.Equal(@"Pizzas\p1.jpg", ini.GetValue("Menus", "1"));
        // Only the first "=" splits key from value.
        Assert.Equal("a=b.jpg", ini.GetValue("Menus", "Image"));
        File.Delete(fichier);
    }
}
