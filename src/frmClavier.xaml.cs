using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace DalleLin
{
    /// <summary>
    /// The on-screen keyboard. Its keys edit the target box at its caret. Closing only hides it,
    /// so one instance serves several boxes.
    /// </summary>
    public partial class frmClavier : Window
    {
        private TextBox _cible;

        public frmClavier()
        {
            InitializeComponent();
            try
            {
                // One row of keys per part; '\b' is backspace, the last row is the space bar
                foreach (string ligne in "1234567890|azertyuiop|qsdfghjklm|wxcvbn\b| ".Split('|'))
                {
                    StackPanel rangee = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center };
                    foreach (char c in ligne)
                    {
                        // The keys take no focus, so the target box keeps it
                        Button touche = new Button { Content = c == '\b' ? "←" : c.ToString(), Tag = c, Width = c == ' ' ? 300 : (c == '\b' ? 90 : 45), Height = 45, FontSize = 18, Margin = new Thickness(2), Focusable = false };
                        touche.Click += Touche_Click;
                        rangee.Children.Add(touche);
                    }
                    touches.Children.Add(rangee);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmClavier : 01", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void Show(TextBox cible, bool modal)
        {
            try
            {
                _cible = cible;
                if (modal)
                    ShowDialog();
                else
                    Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmClavier : 02", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Touche_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                char c = (char)((Button)sender).Tag;
                int debut = _cible.SelectionStart;
                int longueur = _cible.SelectionLength;
                if (c == '\b')
                {
                    // Backspace removes the selection, else the character before the caret
                    if (longueur == 0 && debut > 0)
                    {
                        debut--;
                        longueur = 1;
                    }
                    _cible.Text = _cible.Text.Remove(debut, longueur);
                }
                else
                {
                    // A key replaces the selection, if any
                    _cible.Text = _cible.Text.Remove(debut, longueur).Insert(debut, c.ToString());
                    debut++;
                }
                _cible.CaretIndex = debut;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmClavier : 03", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Bottom centre of the screen, so the form being filled stays visible
                Left = SystemParameters.WorkArea.Left + (SystemParameters.WorkArea.Width - ActualWidth) / 2;
                Top = SystemParameters.WorkArea.Bottom - ActualHeight;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmClavier : 04", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Only hidden, to be shown again for the next box
                e.Cancel = true;
                Hide();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "frmClavier : 05", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
