/*
 * Yes/no window whose buttons set DialogResult to true or false, which closes it when it is shown
 * with ShowDialog.
 */
using System.Windows;

namespace MelleTia
{ 
    public partial class UpdateApplication : Window
    {
        public UpdateApplication()
        {
            InitializeComponent();
        }

        private void btnno_Click(object sender, RoutedEventArgs e)
        {

            DialogResult = false;

        }

        private void btnyes_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
