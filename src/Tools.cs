using System;
using System.Linq;
using System.Windows.Media;

namespace DalleLin
{
    public static class Tools
    {
        // Whether a font family of that name is installed on the system
        public static bool IsFontInstalled(string nom)
        {
            return Fonts.SystemFontFamilies.Any(f => string.Equals(f.Source, nom, StringComparison.OrdinalIgnoreCase));
        }
    }
}
