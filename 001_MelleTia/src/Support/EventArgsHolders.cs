using System.Windows;
using System.Windows.Input;

namespace Support
{
    // The event arguments the Dashboard passes when it calls an event handler itself; those
    // handlers read neither, so none is made.
    internal static class RoutedEventArgsHolder
    {
        internal static RoutedEventArgs RoutedArgs => null;
    }

    internal static class MouseButtonArgsHolder
    {
        internal static MouseButtonEventArgs MouseButtonData => null;
    }
}
