/*
 * Stand-in for the host's main window (Evvinor.Interface.MainUI): it shows a popup frame modally
 * in a plain window and returns when the frame closes.
 */
using System.Windows;
using Evvinor.UI.Dialogs;

namespace Evvinor.Interface.MainUI
{
    public interface IMainUI
    {
        void ShowPopup(IPopupFrame frame, string title);
    }

    public class MainWindowUI : IMainUI
    {
        public void ShowPopup(IPopupFrame frame, string title)
        {
            Window window = new Window { Title = title, Content = frame, SizeToContent = SizeToContent.WidthAndHeight };
            frame.Closed += () => window.Close();
            window.ShowDialog();
        }
    }
}
