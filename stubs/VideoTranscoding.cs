/*
 * Stand-in for the host's rip engine (Evvinor.Interface.Multimedia.VideoTranscoding). It does not
 * encode: it copies the CD track's data to the target file and says when that file is done.
 */
using System;
using System.IO;

namespace Evvinor.Interface.Multimedia.VideoTranscoding
{
    public class AudioRipper
    {
        public event Action<string> RipCompleted;

        public void Rip(string trackPath, string targetPath, int bitrate)
        {
            File.Copy(trackPath, targetPath, true);
            Console.WriteLine("[Ripper] {0} -> {1} ({2} kbps)", trackPath, targetPath, bitrate);
            if (RipCompleted != null)
            {
                RipCompleted(targetPath);
            }
        }
    }
}
