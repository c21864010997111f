/*
 * The host's part of the start: it creates the stand-in host and the plug-in, loads it, asks for
 * the audio CD in drive X (the folder named by EVVINOR_DISC_X), shows the page in a window and
 * closes the plug-in with the window.
 */
using System;
using System.Windows;
using Evvinor.Interface.Framework;
using Evvinor.Plugin.DiscRipping;

static class Program
{
    [STAThread]
    static void Main()
    {
        DiscRipping plugin = new DiscRipping(new PluginHost());
        plugin.LoadPlugin();
        plugin.IsAudioCD("X");

        Window window = new Window { Title = plugin.PluginName, Content = plugin.MainView, Width = 700, Height = 400 };
        window.Closing += (sender, e) => e.Cancel = !plugin.IsReadyToClose();
        window.Closed += (sender, e) =>
        {
            plugin.UnloadPlugin();
            plugin.Dispose();
        };
        new Application().Run(window);
    }
}
