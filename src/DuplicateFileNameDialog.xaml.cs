/*
 * Hosts the overwrite prompt as a popup frame. The view model writes the user's choice into
 * CustomResult and then calls Close, which raises Closed so the host can read that result.
 */
using Evvinor.UI.Dialogs;
using System.Windows;
using System.Windows.Controls;

namespace Evvinor.Plugin.DiscRipping
{
    /// <summary>
    /// DuplicateFileNameDialog.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class DuplicateFileNameDialog : UserControl, IPopupFrame
    {
        public event Close Closed;
        public event SetTitle TitleChange;

        public DuplicateFileNameDialog()
        {
            InitializeComponent();
            // Focus is set only after Loaded, when the button is in the visual tree, so the
            // keyboard starts on the confirm button.
            this.Loaded += DuplicateFileNameDialog_Loaded;
        }

        void DuplicateFileNameDialog_Loaded(object sender, RoutedEventArgs e)
        {
            ui_btnConfirm.Focus();
        }

        public void Close()
        {
            if (Closed != null) {
                Closed();
            }
        }

        public bool DialogResult { get; set; }
        public DuplicateFileDialogResult CustomResult { get; set; }
        public bool ApplyToAll { get; set; }
        public bool IsAllYes { get; set; }

        public void SetTitle(string title)
        {
            if (TitleChange != null) {
                TitleChange(title);
            }
        }
    }
}
