using System.Windows;
using System.Windows.Controls;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for frmVideoOverlay.xaml
    /// </summary>
    public partial class frmVideoOverlay : Window
    {
        /// <summary>
        /// The window only loads its XAML, a single text box named OverlayText.
        /// </summary>
        public frmVideoOverlay()
        {
            InitializeComponent();
        }
    }
}
