/*
 * Keeps an integer in _valeur and mirrors it in textboxValeur. The Value setter clamps the number
 * at zero and rewrites the text. Typing updates _valeur through TextChanged without touching the
 * text. The two buttons step by one through Value, so their result is clamped too.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalleLin
{
    /// <summary>
    /// A number box with ▲ ▼ buttons. The value never goes below zero.
    /// </summary>
    public partial class ControlNumericUpDown : UserControl
    {
        private int _valeur;

        public int Value
        {
            get { return _valeur; }
            set
            {
                // The minus button at zero asks for -1, which is stored as 0.
                _valeur = Math.Max(0, value);
                // Setting Text raises TextChanged, which parses the same number back, so both
                // paths end with the same _valeur.
                textboxValeur.Text = _valeur.ToString();
            }
        }

        public ControlNumericUpDown()
        {
            InitializeComponent();
            // Writes "0" into the box so it is not blank at first.
            Value = 0;
        }

        private void TextboxValeur_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Only digits can be typed
                e.Handled = !e.Text.All(char.IsDigit);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ControlNumericUpDown : 01", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void TextboxValeur_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // An empty or unreadable text counts as zero
                int valeur;
                // Digits alone can still be out of int range. For example, "99999999999" fails
                // TryParse and gives 0, while the box keeps showing the typed digits.
                _valeur = int.TryParse(textboxValeur.Text, out valeur) && valeur > 0 ? valeur : 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ControlNumericUpDown : 02", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BtnPlus_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Value = _valeur + 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ControlNumericUpDown : 03", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BtnMoins_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Goes through Value rather than _valeur so that the step below zero is clamped.
                Value = _valeur - 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ControlNumericUpDown : 04", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
