/*
 * Stand-in for the host's disc events and CD drive access (Evvinor.Interface.DiscEvent). The drive
 * is a device: a drive letter stands for the folder named by the environment variable
 * EVVINOR_DISC_<letter> (for example EVVINOR_DISC_X), holding the disc's tracks as Track01.cda,
 * Track02.cda, ... and its label in label.txt. Eject only reports it.
 */
using System;
using System.IO;
using System.Linq;

namespace Evvinor.Interface.DiscEvent
{
    public interface IDiscHost
    {
        bool IsAudioCD(string driveLetter);
        void Eject();
        void CanCel();
    }

    public class DiscHelper
    {
        // CD audio: 44100 samples a second, two channels of 16 bits.
        const int BytesPerSecond = 176400;

        string GetFolder(string driveLetter)
        {
            return Environment.GetEnvironmentVariable("EVVINOR_DISC_" + driveLetter.TrimEnd(':', '\\').ToUpperInvariant());
        }

        public bool IsAudioCD(string driveLetter)
        {
            return GetTracks(driveLetter).Length > 0;
        }

        public string GetLabel(string driveLetter)
        {
            string label = Path.Combine(GetFolder(driveLetter) ?? "", "label.txt");
            return File.Exists(label) ? File.ReadAllText(label).Trim() : "Audio CD";
        }

        public string[] GetTracks(string driveLetter)
        {
            string folder = GetFolder(driveLetter);
            if (String.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return new string[0];
            }
            return Directory.GetFiles(folder, "Track*.cda").OrderBy(f => f).ToArray();
        }

        public int GetTrackLength(string trackPath)
        {
            return (int)(new FileInfo(trackPath).Length / BytesPerSecond);
        }

        public void Eject(string driveLetter)
        {
            Console.WriteLine("[Disc] ejected " + driveLetter);
        }
    }
}
