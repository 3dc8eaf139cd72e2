using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Text;

namespace DalleLin
{
    /// <summary>
    /// An ini file: [section] lines and cle=valeur lines, kept in the order they were read or added.
    /// </summary>
    public class IniFile
    {
        private readonly string _fichier;
        // section name -> OrderedDictionary of cle -> valeur
        private readonly OrderedDictionary _sections = new OrderedDictionary();

        public IniFile(string fichier)
        {
            _fichier = fichier;
            if (!File.Exists(fichier))
                return;
            OrderedDictionary section = null;
            foreach (string ligne in File.ReadAllLines(fichier, Encoding.UTF8))
            {
                string l = ligne.Trim();
                // Blank lines and comments are skipped
                if (l.Length == 0 || l.StartsWith(";"))
                    continue;
                if (l.StartsWith("[") && l.EndsWith("]"))
                {
                    section = Section(l.Substring(1, l.Length - 2), true);
                }
                else if (section != null && l.IndexOf('=') > 0)
                {
                    // Only spaces are trimmed from the value: a title keeps its tabs (line breaks)
                    int egal = ligne.IndexOf('=');
                    section[ligne.Substring(0, egal).Trim()] = ligne.Substring(egal + 1).Trim(' ');
                }
            }
        }

        private OrderedDictionary Section(string nom, bool creer)
        {
            OrderedDictionary section = _sections[nom] as OrderedDictionary;
            if (section == null && creer)
            {
                section = new OrderedDictionary();
                _sections[nom] = section;
            }
            return section;
        }

        // "" when the section or the key is absent
        public string GetValue(string section, string cle)
        {
            OrderedDictionary s = Section(section, false);
            return (s == null ? null : s[cle] as string) ?? "";
        }

        public void SetValue(string section, string cle, string valeur)
        {
            Section(section, true)[cle] = valeur ?? "";
        }

        // The keys of a section, empty when it is absent
        public ICollection GetSection(string section)
        {
            OrderedDictionary s = Section(section, false);
            return s == null ? new string[0] : s.Keys;
        }

        // Keys: the section names
        public OrderedDictionary GetSections()
        {
            return _sections;
        }

        public void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (DictionaryEntry section in _sections)
            {
                sb.AppendLine("[" + section.Key + "]");
                foreach (DictionaryEntry cle in (OrderedDictionary)section.Value)
                    sb.AppendLine(cle.Key + "=" + cle.Value);
                sb.AppendLine();
            }
            File.WriteAllText(_fichier, sb.ToString(), Encoding.UTF8);
        }
    }
}
