namespace DalleLin
{
    /// <summary>
    /// An element of a menu page, as stored in a section of <categorie>_elements.ini.
    /// </summary>
    public class Element
    {
        public int Numero { get; set; }
        public string Nom { get; set; }
        public string Titre { get; set; }
        public string Description { get; set; }
        public string Image { get; set; }
        public string Audio { get; set; }
        public string Video { get; set; }
        // 0 = none, 1 to 4 = Reservation, Contact, Sondage, Achat
        public int Formulaire { get; set; }
    }
}
