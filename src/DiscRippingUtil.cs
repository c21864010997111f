/*
 * Static helpers for ripping: text for durations and byte sizes, checks on folder and file
 * permissions and free disk space, decoding an image from bytes, and mappings between setting
 * strings, MusicType, MusicQuality, file extensions and bitrates. They keep no state, and each
 * call works only on its arguments and the file system.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Media.Imaging;

namespace Evvinor.Plugin.DiscRipping
{
    class DiscRippingUtil
    {
        /// <summary>
        /// 재생시간을 포멧시킴 (예. 01:23) 
        /// </summary>
        /// <param name="pSeconds">초</param>
        public static string FormatDurationTime(long pSeconds)
        {
            // Output has a space on each side and zero-padded fields; zero or negative input gives
            // " 00:00 ", and 75 gives " 01:15 ".
            if (pSeconds <= 0)
            {
                return " 00:00 ";
            }
            if (pSeconds < 60L)
            {
                return string.Format(" 00:{0:00} ", pSeconds);
            }
            if (pSeconds < 3600L)
            {
                long minutes = pSeconds / 60L;
                long seconds = pSeconds - minutes * 60L;
                return string.Format(" {0:00}:{1:00} ", minutes, seconds);
            }
            // From one hour up, hours, minutes and seconds are peeled off in turn: 3725 gives
            // hours 1, minutes (3725-3600)/60 = 2 and seconds 3725-3720 = 5, so the result is "
            // 01:02:05 ".
            long peeledSeconds = 0L;
            long hours = pSeconds / 60L / 60L;
            peeledSeconds += hours * 60L * 60L;

            long min = (pSeconds - peeledSeconds) / 60L;
            peeledSeconds += min * 60L;

            long sec = pSeconds - peeledSeconds;
            return string.Format(" {0:00}:{1:00}:{2:00} ", hours, min, sec);
        }

        public static bool IsCreateDirectory(string path)
        {
            // Reads both explicit and inherited rules, keyed by SID so they can be matched against
            // the current user and the user's groups.
            AuthorizationRuleCollection rules = File.GetAccessControl(path).GetAccessRules(true, true, typeof(SecurityIdentifier));

            IdentityReferenceCollection isGroup = WindowsIdentity.GetCurrent().Groups;
            string sidCurrentUser = WindowsIdentity.GetCurrent().User.Value;
            // A matching Deny rule wins over any Allow. If no rule for the user or the user's
            // groups covers AppendData, which has the same value as CreateDirectories, the result
            // is false.
            if (rules.OfType<FileSystemAccessRule>().Any(r  => ((isGroup.Contains(r.IdentityReference)) || r.IdentityReference.Value == sidCurrentUser) && r.AccessControlType == AccessControlType.Deny && (r.FileSystemRights & FileSystemRights.AppendData) == FileSystemRights.AppendData))
                return false;
            return rules.OfType<FileSystemAccessRule>().Any(r => ((isGroup.Contains(r.IdentityReference)) || r.IdentityReference.Value == sidCurrentUser) && r.AccessControlType == AccessControlType.Allow && (r.FileSystemRights & FileSystemRights.AppendData) == FileSystemRights.AppendData);
        }

        public static bool IsCreateFile(string path)
        {
            // A read-only attribute rules out writing before any rule is looked at; otherwise the
            // same deny-then-allow test is made for WriteData, which has the same value as
            // CreateFiles.
            if ((File.GetAttributes(path) & FileAttributes.ReadOnly) != 0)
                return false;

            AuthorizationRuleCollection rules = File.GetAccessControl(path).GetAccessRules(true, true, typeof(SecurityIdentifier));

            IdentityReferenceCollection isGroup = WindowsIdentity.GetCurrent().Groups;
            string sidCurrentUser = WindowsIdentity.GetCurrent().User.Value;
            if (rules.OfType<FileSystemAccessRule>().Any(r => ((isGroup.Contains(r.IdentityReference)) || r.IdentityReference.Value == sidCurrentUser) && r.AccessControlType == AccessControlType.Deny && (r.FileSystemRights & FileSystemRights.WriteData) == FileSystemRights.WriteData))
                return false;
            return rules.OfType<FileSystemAccessRule>().Any(r => ((isGroup.Contains(r.IdentityReference)) || r.IdentityReference.Value == sidCurrentUser) && r.AccessControlType == AccessControlType.Allow && (r.FileSystemRights & FileSystemRights.WriteData) == FileSystemRights.WriteData);
        }

        public static bool IsAvailableRipping(string targetPath)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(targetPath);
            DriveInfo dInfo = new DriveInfo(dirInfo.Root.FullName);
            // Free space is counted in KB for the current user on the drive holding targetPath,
            // and below 10000 KB (about 9.8 MB) ripping is refused.
            long freeSpace = dInfo.AvailableFreeSpace / 1024;

            if (freeSpace < 10000) 
            {
                return false;
            }

            return true;
        }


        public static BitmapImage ByteToBitmapImage(byte[] bytes)
        {
            BitmapImage bmp = null;
            try
            {
                // An empty array returns null without building an image, and a null array throws.
                if (bytes.Length > 0)
                {
                    bmp = new BitmapImage();
                    MemoryStream stream = new MemoryStream(bytes);
                    stream.Write(bytes, 0, bytes.Length);
                    // The stream is rewound to 0 so the decoder reads the image from its first
                    // byte.
                    stream.Position = 0;
                    bmp.BeginInit();
                    bmp.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
                    bmp.StreamSource = stream;
                    bmp.EndInit();
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            return bmp;
        }

        public static bool CheckDirectory(string path)
        {
            // Returns true when the folder already exists or is created; a creation failure is
            // written to the trace output and gives false.
            bool result = false;

            if (Directory.Exists(path))
            {
                return true;
            }

            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }

            return result;
        }

        public static string GetAudioFormat(MusicType type)
		{
			// MP3HD shares the .mp3 extension with MP3, and a type outside these cases yields an
			// empty string.
			string extension = string.Empty;  
			switch(type)
			{
				case MusicType.MP3:
					extension = ".mp3";
				break;

				case MusicType.AAC:
					extension = ".aac";
				break;

				case MusicType.OGG:
					extension = ".ogg";
				break;

				case MusicType.WAV:
					extension = ".wav";
				break;

				case MusicType.WMA:
					extension = ".wma";
				break;

				case MusicType.MP3HD:
					extension = ".mp3";
				break;
			}
			return extension;
		}

		public static MusicType GetMusicType(string val)
		{
			// Matching is case-sensitive, and any unknown or null text falls back to MP3.
			switch(val)
			{
			case "MP3":
				return MusicType.MP3;
			case "OGG":
				return MusicType.OGG;
			case "WAV":
				return MusicType.WAV;
			case "WMA":
				return MusicType.WMA;
			case "AAC":
				return MusicType.AAC;
			case "MP3HD":
				return MusicType.MP3HD;
			default :
				return MusicType.MP3;
			}
		}

		public static MusicQuality GetMusicQuality(string val)
		{
			// Unknown text falls back to LOW, the same as "LOW".
			switch(val)
			{
				case "LOW" :
					return MusicQuality.LOW;
				case "NORMAL" :
					return MusicQuality.NORMAL;
				case "HIGH1" :
					return MusicQuality.HIGH1;
				case "HIGH2" :
					return MusicQuality.HIGH2;
				default :
					return MusicQuality.LOW;
			}
		}

        public static string GetBitrateText(MusicQuality quality, MusicType type)
        {
			string bitrate = string.Empty;

			// WAV always shows the fixed uncompressed CD rate whatever the quality. Other types
			// show the quality's bitrate, or an empty string for a quality outside the four cases.
			if (type == MusicType.WAV) {
				return "1411.2K";
			}

            switch (quality)
			{
                case MusicQuality.LOW :
                    bitrate = "128K";     
				break;
                case MusicQuality.NORMAL :
                    bitrate = "192K"; 
				break;
                case MusicQuality.HIGH1 :
                    bitrate = "256K"; 
				break;
                case MusicQuality.HIGH2 :
                    bitrate = "320K"; 
				break;
			}

			return bitrate;
        }

		public static int GetBitrate(MusicQuality quality)
		{
			// Starts at 128 so an unlisted quality gets the LOW rate; the type is not considered,
			// so WAV also gets one of these values.
			int bitrate = 128;

			switch (quality)
			{
				case MusicQuality.LOW :
					bitrate = 128;     
				break;

				case MusicQuality.NORMAL :
					bitrate = 192; 
				break;

				case MusicQuality.HIGH1 :
					bitrate = 256; 
				break;

				case MusicQuality.HIGH2 :
					bitrate = 320; 
				break;
			}

			return bitrate;
		}


        public static string GetPlayLength(int playLength)
        {
            int min = playLength / 60;
            // Seconds are not zero-padded, so 125 gives "2:5".
            string length = min.ToString() + ":" + (playLength % 60).ToString();
            return length;
        }

        public static string GetFileSize(int fileSize)
        {            
			// Uses the same units and strict thresholds as the dialog's size text: 2097152 bytes
			// gives "2 MB", and 1024 gives "1024 B".
			float ff = fileSize;
			float block = 1024 * 1024;
			float block2 = 1024;
			float kb = ff / block2;
			float mb = ff / block;
			if (mb > 1)
			{
				return String.Format("{0:0.##} MB", mb);

			} 
			else if (kb > 1) 
			{
				return String.Format("{0:0.##} KB", kb);
			} 
			else 
			{
				return String.Format("{0:0.##} B", ff);
			}
        }
    }
}
