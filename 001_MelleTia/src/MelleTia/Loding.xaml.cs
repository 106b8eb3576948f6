/*
 * A window that only builds its XAML-defined layout and has no behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace MelleTia
{
    public partial class Loding : Window
    {
        public Loding()
        {
            InitializeComponent();
        }
    }
}
