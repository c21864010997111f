/*
 * Reads the plug-in's strings from Res.resx in the host's current language.
 */
using System.Resources;
using Evvinor.Locale.Localization;

namespace Evvinor.Locale.Resources
{
    /// <summary>
    /// Each property reads a string through Get, using a key equal to its own name.
    /// </summary>
    public class Res
    {
        /// <summary>
        /// DiscRippingView.GetResourceName reads the same manager to turn a column header's text
        /// back into its key.
        /// </summary>
        public static readonly ResourceManager ResourceManager = new ResourceManager("Evvinor.Locale.Resources.Res", typeof(Res).Assembly);

        /// <summary>
        /// The culture is read on every call, so text follows a change of language at the next
        /// read. GetString gives null for a key that no resource set contains.
        /// </summary>
        static string Get(string name)
        {
            return ResourceManager.GetString(name, LocalizationManager.CurrentCulture);
        }

        public static string MNU_AudioCD { get { return Get("MNU_AudioCD"); } }
        public static string MNU_LowestSoundQuality { get { return Get("MNU_LowestSoundQuality"); } }
        public static string MNU_HighestSoundQuality { get { return Get("MNU_HighestSoundQuality"); } }
        public static string MNU_Lossless { get { return Get("MNU_Lossless"); } }
        public static string MNU_Dash { get { return Get("MNU_Dash"); } }
        public static string MNU_Space { get { return Get("MNU_Space"); } }
        public static string MNU_Dot { get { return Get("MNU_Dot"); } }
        public static string MNU_UnderBar { get { return Get("MNU_UnderBar"); } }
        public static string MNU_NoSign { get { return Get("MNU_NoSign"); } }
        public static string MNU_AlbumArtist { get { return Get("MNU_AlbumArtist"); } }
        public static string MNU_TuneArtist { get { return Get("MNU_TuneArtist"); } }
        public static string MNU_Album { get { return Get("MNU_Album"); } }
        public static string MNU_TrackNo { get { return Get("MNU_TrackNo"); } }
        public static string MNU_MusicTitle { get { return Get("MNU_MusicTitle"); } }
        public static string MNU_Genre { get { return Get("MNU_Genre"); } }
        public static string MNU_BitRate { get { return Get("MNU_BitRate"); } }
        public static string MNU_PlayTime { get { return Get("MNU_PlayTime"); } }
        /// <summary>
        /// AskDuplicateFile uses this as the title of the duplicate-file prompt.
        /// </summary>
        public static string MNU_Notify { get { return Get("MNU_Notify"); } }
        public static string MSG_IllegalDirectoryPath { get { return Get("MSG_IllegalDirectoryPath"); } }
        public static string MSG_NotAuthorityDirectory { get { return Get("MSG_NotAuthorityDirectory"); } }
        public static string MSG_ErrorNonSelected { get { return Get("MSG_ErrorNonSelected"); } }
        public static string MSG_SelectSaveFolder { get { return Get("MSG_SelectSaveFolder"); } }
        public static string MSG_ErrorSaveFolder { get { return Get("MSG_ErrorSaveFolder"); } }
        public static string MSG_AlreadyFile { get { return Get("MSG_AlreadyFile"); } }
        public static string MSG_ModifyFile { get { return Get("MSG_ModifyFile"); } }
    }
}
