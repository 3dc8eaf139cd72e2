using System.IO;
using System.Xml.Serialization;

namespace DalleLin
{
    // What a touch on a page shows
    public enum Montrer { Element, Page, Categorie }

    // How the page image is stretched
    public enum AfficherPage { None, Fill, Uniform }

    // What the pictos of a page show under their picture
    public enum VoirMenu { Titre, Description, Les_Deux }

    // What the element window does with its audio or video
    public enum Lecteur { Afficher, Cacher, Jouer }

    /// <summary>
    /// A theme: the serialized Parametres of one xml file (the active one is
    /// %AppData%\DalleLin\DalleLin.xml).
    /// </summary>
    public class Config
    {
        private readonly string _fichier;
        public Parametres Configuration;

        public Config(string fichier)
        {
            _fichier = fichier;
            using (FileStream fs = new FileStream(fichier, FileMode.Open, FileAccess.Read))
            {
                Configuration = (Parametres)new XmlSerializer(typeof(Parametres)).Deserialize(fs);
            }
        }

        // Writes the settings back to the file they were read from
        public void Save()
        {
            using (FileStream fs = new FileStream(_fichier, FileMode.Create, FileAccess.Write))
            {
                new XmlSerializer(typeof(Parametres)).Serialize(fs, Configuration);
            }
        }

        [XmlRoot("Configuration")]
        public class Parametres
        {
            public string Nom;
            public string CheminCategories;
            public bool FermerApercuParClique;
            public bool CacheImages;
            public bool AfficherClavier;
            public bool RedemarrerMinuit;
            public bool ImageApresTitre;
            public bool TexteCoteACote;
            public bool JouerUnSon;
            public bool AutoriserZoomElement;
            public int AccueilDelai;
            public int ElementsDelai;
            public int PresentationDelai;
            public int EspaceDevant1;
            public int EspaceDevant2;
            public Montrer Montrer;
            public AfficherPage AfficherPage;
            public VoirMenu TitreSiDisponible;
            public Lecteur Lecteur;
            public BlocAccueil Accueil;
            public BlocMenu Menu;
            public BlocElement Element;
            public Formulaire[] Formulaires;
            public Icone[] Icones;
            public Ombre[] Ombres;
        }

        // Home screen: the category titles
        public class BlocAccueil
        {
            public double titre_taille;
            public string titre_fonte;
        }

        // Page: the picto captions
        public class BlocMenu
        {
            public double titre_taille;
            public string titre_fonte;
            public double description_taille;
            public string description_fonte;
        }

        // Element window
        public class BlocElement
        {
            public double titre_taille;
            public string titre_fonte;
            public double description_taille;
            public string description_fonte;
            public string bouton_fermer_image;
            public string cadre_couleur;
            public string cadre_fond;
            public string titre_couleur;
            public string titre_fond;
            public string description_couleur;
            public string description_fond1;
            public string description_fond2;
            public string couleur_bordure;
            public string lecteur_couleur;
            public string lecteur_temps_couleur;
            public double cadre_largeur;
            public double largeur_bordure;
            public double image_largeur;
            public double description_largeur;
            // 1-based indexes into Ombres, 0 = no shadow
            public int image_ombre;
            public int titre_ombre;
            public int description_ombre;
            public int ombre_bordure;
            public int cadre_ombre;
        }

        // A form offered to the visitor: Reservation, Contact, Sondage or Achat
        public class Formulaire
        {
            public string TypeFormulaire;
            public string Titre;
            public string[] Champs;
        }

        public class Icone
        {
            public string Chemin;
            public string Couleur;
        }

        public class Ombre
        {
            public double Distance;
            public string Couleur;
            public double Direction;
            public double Flou;
            public double Opacite;
        }
    }
}
