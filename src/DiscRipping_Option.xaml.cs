/*
 * The ripping options window; DiscRipping_OptionVM is its data context and closes it. The
 * use-folder check box hands its two states to the view model's commands.
 */
using System.Windows;

namespace Evvinor.Plugin.DiscRipping
{
    public partial class DiscRipping_Option : Window
    {
        public DiscRipping_Option()
        {
            InitializeComponent();
        }

        void ui_chbUseFolder_Checked(object sender, RoutedEventArgs e)
        {
            ((DiscRipping_OptionVM)DataContext).UseFolderSelectCheckCommand.Execute(null);
        }

        void ui_chbUseFolder_Unchecked(object sender, RoutedEventArgs e)
        {
            ((DiscRipping_OptionVM)DataContext).UseFolderSelectUnCheckCommand.Execute(null);
        }
    }
}
