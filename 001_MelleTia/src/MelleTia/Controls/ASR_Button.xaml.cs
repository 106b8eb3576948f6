using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace MelleTia.Controls
{
    /// <summary>
    /// Interaction logic for ASR_Button.xaml
    /// </summary>
    public partial class ASR_Button : UserControl
    {
        /// <summary>
        /// This registers a new "Background" typed as SolidColorBrush. It hides the inherited
        /// Control.Background and is painted on the border; the transparent default keeps the whole
        /// face hit-testable, so a click anywhere on it raises MouseDown on the button.
        /// </summary>
        public static readonly DependencyProperty BackgroundProperty =
            DependencyProperty.Register(
                "Background", typeof(SolidColorBrush), typeof(ASR_Button),
                new PropertyMetadata(Brushes.Transparent, (d, e) => ((ASR_Button)d).border.Background = (SolidColorBrush)e.NewValue));

        public CornerRadius CornerRadius
        {
            get { return border.CornerRadius; }
            set { _cornerRadius = value; _customCorners = true; border.CornerRadius = value; }
        }

        public double FontSize
        {
            get { return textBlock.FontSize; }
            set
            {
                _fontSize = value;
                textBlock.FontSize = value;
            }
        }
        public string Text
        {
            get { return textBlock.Text; }
            set
            {
                _text = value;
                textBlock.Text = value;
            }
        }

        public SolidColorBrush Background
        {
            get { return (SolidColorBrush)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }


        //for corners
        private CornerRadius _cornerRadius;
        private bool _customCorners;

        //Content
        private string _text;
        private double _fontSize;

        /// <summary>
        /// The fields are set before InitializeComponent because border and textBlock are null
        /// until it runs. The property setters below must not be used before then.
        /// </summary>
        public ASR_Button()
        {
            _cornerRadius = new CornerRadius();
            _customCorners = false;
            _text = "Test";
            _fontSize = 12;
            InitializeComponent();
            textBlock.Text = _text;
            textBlock.FontSize = _fontSize;
            // This reads back border.CornerRadius itself, so the XAML value is kept.
            border.CornerRadius = CornerRadius;
            border.Background = Background;
        }
    }
}
