using System;
using System.Threading;
using Screen = System.Windows.Forms.Screen;

namespace MelleTia
{
    /// <summary>
    /// The screen-share watch that the Dashboard starts when it opens. Once started it looks at the
    /// displays the desktop spans every second; when a further display appears (the screen is
    /// projected, mirrored or extended to another output) it raises Screen_ShareNotice, once for
    /// each time that happens.
    /// </summary>
    public sealed class Opcode
    {
        public static Opcode Instance { get; } = new Opcode();

        public event EventHandler Screen_ShareNotice;

        private Timer watch;

        private bool shared;

        private Opcode()
        {
        }

        /// <summary>
        /// Starting twice keeps the one watch.
        /// </summary>
        public void StartProcess()
        {
            if (watch == null)
            {
                watch = new Timer(Check, null, 0, 1000);
            }
        }

        private void Check(object state)
        {
            bool now;
            try
            {
                now = Screen.AllScreens.Length > 1;
            }
            catch
            {
                return;
            }
            if (now && !shared)
            {
                Screen_ShareNotice?.Invoke(this, EventArgs.Empty);
            }
            shared = now;
        }
    }
}
