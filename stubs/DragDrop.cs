/*
 * Stand-in for GongSolutions.Wpf.DragDrop (package gong-wpf-dragdrop, not served here): only the
 * drop information's Effects, which the host reads after asking the plug-in.
 */
using System.Windows;

namespace GongSolutions.Wpf.DragDrop
{
    public class DropInfo
    {
        public DragDropEffects Effects { get; set; }
    }
}
