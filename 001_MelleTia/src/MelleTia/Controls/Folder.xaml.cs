/*
 * A folder entry control that exposes a bindable FolderName and a Selected flag that repaints its
 * own background.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MelleTia.Controls
{
    /// <summary>
    /// Interaction logic for Folder.xaml
    /// </summary>
    public partial class Folder : UserControl
    {
        public Folder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// FolderName is registered as a dependency property so XAML can bind it. With empty
        /// metadata its default is null.
        /// </summary>
        public static readonly DependencyProperty FolderNameProperty = DependencyProperty.Register("FolderName", typeof(string), typeof(Folder), new PropertyMetadata());
        public string FolderName
        {
            get => (string)GetValue(FolderNameProperty);
            set => SetValue(FolderNameProperty, value);
        }



        /// <summary>
        /// Selected is a plain property over this field, so setting it raises no change
        /// notification and only repaints.
        /// </summary>
        bool _Selected = false;

        public bool Selected
        {
            get { return _Selected; }
            set
            {
                _Selected = value;

                if (value)
                {
                    try
                    {
                        // TryFindResource returns null rather than throwing when the key is
                        // absent. The catch only handles a resource that is not a SolidColorBrush.
                        Background = (SolidColorBrush)(TryFindResource("MaterialDesignToolBarButtonPressedBackground"));
                    }
                    catch
                    {
                        // This fallback brush has alpha 41 out of 255, so it is a faint, mostly
                        // transparent tint.
                        Background = new SolidColorBrush(Color.FromArgb(41, 78, 81, 255));
                    }
                }
                else
                {
                    // A brush with alpha 0 is invisible but still non-null, so the control keeps
                    // receiving mouse hits on its empty areas.
                    Background = new SolidColorBrush(Color.FromArgb(0, 255, 255, 255));
                }
            }
        }
        
    }
}
