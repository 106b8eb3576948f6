/*
 * Shows one bitmap in a window titled with the sender's name, and raises Display_Image_close when
 * that window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;

namespace MelleTia
{
    /// <summary>
    /// Interaction logic for PDFViewer.xaml
    /// </summary>
    public partial class PDFViewer
    {
        public event EventHandler Display_Image_close;
        public PDFViewer(BitmapImage image, string sendername)
        {
            InitializeComponent();
            // An empty sendername or null image leaves the XAML defaults in place; a null
            // sendername does not equal string.Empty and passes.
            if ((image == null) || (sendername == string.Empty)) return;
            pageImage.Source = image;
            Title = sendername;

        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Display_Image_close?.Invoke(this, EventArgs.Empty);
        }
    }
}
