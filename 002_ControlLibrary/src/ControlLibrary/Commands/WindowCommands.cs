/*
 * Declares three shared routed commands for closing, minimizing and maximizing a window; they do
 * nothing until a command binding handles them.
 */
using System.Windows.Input;

namespace ControlLibrary.Commands
{
    public static class WindowCommands
    {
        public static readonly RoutedCommand CloseCommand = new RoutedCommand();
        public static readonly RoutedCommand MinimizeCommand = new RoutedCommand();
        public static readonly RoutedCommand MaximizeCommand = new RoutedCommand();
    }
}
