/*
 * Stand-in for the host's dialogs (Evvinor.UI.Dialogs): the popup-frame contract, the message box
 * (prints its text and returns) and the folder dialog (gives back the path it was started with).
 */
using System;

namespace Evvinor.UI.Dialogs
{
    public delegate void Close();
    public delegate void SetTitle(string title);

    public interface IPopupFrame
    {
        event Close Closed;
        event SetTitle TitleChange;
        void Close();
        void SetTitle(string title);
    }

    public static class EvvinorMessageBox
    {
        public static void Show(string message, string title)
        {
            Console.WriteLine("[{0}] {1}", title, message);
        }
    }

    public interface IOpenFolderDialog
    {
        bool ShowNewButton { get; set; }
        string SelectedPath { get; set; }
        void Init(bool showNewButton, string selectedPath);
        bool ShowDialog();
    }

    public class OpenFolderDialog : IOpenFolderDialog
    {
        public bool ShowNewButton { get; set; }
        public string SelectedPath { get; set; }

        public void Init(bool showNewButton, string selectedPath)
        {
            ShowNewButton = showNewButton;
            SelectedPath = selectedPath;
        }

        public bool ShowDialog()
        {
            Console.WriteLine("[Folder dialog] " + SelectedPath);
            return !String.IsNullOrEmpty(SelectedPath);
        }
    }
}
