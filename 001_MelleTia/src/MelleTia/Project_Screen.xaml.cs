/*
 * A window whose constructor only loads the components defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace MelleTia
{
    public partial class Project_Screen : Window
    {
        public Project_Screen()
        {
            InitializeComponent();
        }
    }
}
