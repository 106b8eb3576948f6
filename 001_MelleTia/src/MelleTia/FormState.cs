/*
 * Holds a window's saved bounds and maximized flag; a new instance starts out maximized.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Windows;

namespace MelleTia
{
    public class FormState
    {
        private bool bCopyFromFirstCall;
        private Rectangle bounds;
        private bool isMaximized;

        public FormState()
        {
            isMaximized = true;
        }
    }
}
