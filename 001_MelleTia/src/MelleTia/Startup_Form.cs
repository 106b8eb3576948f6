/*
 * A start-up window with a single button that closes it with a true dialog result.
 */
using Newtonsoft.Json;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Windows;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for Startup_Form.xaml
    /// </summary>
    public partial class Startup_Form : Window
    {
        public Startup_Form()
        {
            InitializeComponent();
        }

        private void Begin_Doubt_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window, and ShowDialog then returns true; this is
            // valid only when the window was opened with ShowDialog.
            DialogResult = true;
        }
    }
}
