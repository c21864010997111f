using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Evvinor.Interface.Framework;
using Evvinor.Plugin.DiscRipping;
using Xunit;

// The tests share the disc variable and the console.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A disc folder of three tracks for drive X, and the plug-in joined to the stand-in host as its
/// constructor does, without the WPF view that Mono cannot load.
/// </summary>
class TestDisc : IDisposable
{
    public readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    public readonly PluginHost Host = new PluginHost();
    public readonly DiscRipping Plugin;

    public TestDisc()
    {
        Directory.CreateDirectory(Path.Combine(Folder, "disc"));
        File.WriteAllText(Path.Combine(Folder, "disc", "label.txt"), "Test Album");
        for (int i = 1; i <= 3; i++)
        {
            File.WriteAllBytes(Path.Combine(Folder, "disc", "Track0" + i + ".cda"), new byte[176400 * i]);
        }
        Environment.SetEnvironmentVariable("EVVINOR_DISC_X", Path.Combine(Folder, "disc"));
        Host.EnvironVar.DefaultAudioFolder = Path.Combine(Folder, "music");

        Plugin = (DiscRipping)FormatterServices.GetUninitializedObject(typeof(DiscRipping));
        typeof(PluginBase).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance)[0].Invoke(Plugin, new object[] { Host });
        Plugin.DiscRippingVM = new DiscRippingVM(Plugin, null);
    }

    public static string CaptureConsole(Action action)
    {
        TextWriter original = Console.Out;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(original);
        }
        return writer.ToString();
    }

    public void Dispose()
    {
        Directory.Delete(Folder, true);
    }
}
