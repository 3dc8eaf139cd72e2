/*
 * Checks for each language that Messages follows the thread's UI culture, with German falling back
 * to the French texts, and that FONTE_INTROUVABLE takes both font names.
 */
using System.Globalization;
using System.Threading;
using DalleLin;
using Xunit;

public class MessagesTests
{
    [Theory]
    [InlineData("fr", "Annuler")]
    [InlineData("en", "Cancel")]
    [InlineData("es", "Cancelar")]
    [InlineData("ar", "إلغاء")]
    [InlineData("de", "Annuler")]
    public void Les_messages_suivent_la_langue(string langue, string annuler)
    {
        CultureInfo avant = Thread.CurrentThread.CurrentUICulture;
        Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(langue);
        try
        {
            Assert.Equal(annuler, Messages.ANNULER);
            string texte = string.Format(Messages.FONTE_INTROUVABLE, "MV Boli", "Arial");
            Assert.Contains("MV Boli", texte);
            Assert.Contains("Arial", texte);
        }
        finally
        {
            // Restored so later tests on this thread keep their culture.
            Thread.CurrentThread.CurrentUICulture = avant;
        }
    }
}
