using System.Windows.Controls;

namespace MelleTia.Controls
{
    /// <summary>
    /// Interaction logic for playercontrol.xaml
    /// </summary>
    public partial class playercontrol : UserControl
    {
        /// <summary>
        /// Only builds the empty panel from its markup.
        /// </summary>
        public playercontrol()
        {
            this.InitializeComponent();
        }
    }
}
