using System.Collections.ObjectModel;

namespace DalleLin
{
    /// <summary>
    /// A menu page of a category: its image and its elements.
    /// </summary>
    public class oPage
    {
        public int Numero { get; set; }
        public string Image { get; set; }
        public ObservableCollection<Element> Elements { get; set; }
    }
}
