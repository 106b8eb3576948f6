namespace MelleTia
{
    /// <summary>
    /// The one shared state of the login window's buttons. The login window asks it to reload each
    /// time the window is built; the buttons themselves keep no state beyond their XAML defaults,
    /// so there is nothing more to reset.
    /// </summary>
    public sealed class ButtonState
    {
        public static ButtonState Instance { get; } = new ButtonState();

        private ButtonState()
        {
        }

        public void Login_Windows_Reload_State()
        {
        }
    }
}
