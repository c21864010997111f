/*
 * The audio CD page: the disc's track list and its buttons. The track list's columns take back the
 * widths that DiscRipping.IsReadyToClose saved under each header's resource name.
 */
using System.Collections;
using System.Linq;
using System.Resources;
using System.Windows.Controls;
using Evvinor.Locale.Localization;
using Evvinor.Locale.Resources;
using Evvinor.Plugin.Properties;

namespace Evvinor.Plugin.DiscRipping
{
    public partial class DiscRippingView : UserControl
    {
        public static GridView view;

        public DiscRippingView()
        {
            InitializeComponent();
            view = ui_gridView;

            for (int i = 0; i < Settings.Default.RipColumnHeader.Count && i < Settings.Default.RipColumnHeaderSize.Count; i++)
            {
                foreach (GridViewColumn column in view.Columns.Where(c => c.Header != null && GetResourceName(c.Header.ToString()) == Settings.Default.RipColumnHeader[i]))
                {
                    column.Width = Settings.Default.RipColumnHeaderSize[i];
                }
            }
        }

        /// <summary>
        /// The Res key whose text is the header, or the header itself when no key has it.
        /// </summary>
        public string GetResourceName(string header)
        {
            ResourceSet set = Res.ResourceManager.GetResourceSet(LocalizationManager.CurrentCulture, true, true);
            foreach (DictionaryEntry entry in set)
            {
                if (header.Equals(entry.Value))
                {
                    return (string)entry.Key;
                }
            }
            return header;
        }
    }
}
