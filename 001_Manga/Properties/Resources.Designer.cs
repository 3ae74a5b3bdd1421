namespace Manga.Properties
{
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan = new System.Resources.ResourceManager("Manga.Properties.Resources", typeof(Resources).Assembly);

        private static System.Drawing.Bitmap Get(string name)
        {
            return (System.Drawing.Bitmap)resourceMan.GetObject(name);
        }

        internal static System.Drawing.Bitmap Abort_Sign_32 { get { return Get("Abort_Sign_32"); } }

        internal static System.Drawing.Bitmap About_48 { get { return Get("About_48"); } }

        internal static System.Drawing.Bitmap Cancel__red_32 { get { return Get("Cancel__red_32"); } }

        internal static System.Drawing.Bitmap Email_Delete_32 { get { return Get("Email_Delete_32"); } }

        internal static System.Drawing.Bitmap Email_Validated_32 { get { return Get("Email_Validated_32"); } }

        internal static System.Drawing.Bitmap Error_32 { get { return Get("Error_32"); } }

        internal static System.Drawing.Bitmap Folder_32 { get { return Get("Folder_32"); } }

        internal static System.Drawing.Bitmap Folder_48 { get { return Get("Folder_48"); } }

        internal static System.Drawing.Bitmap Folder_Options_48 { get { return Get("Folder_Options_48"); } }

        internal static System.Drawing.Bitmap List_Window_48 { get { return Get("List_Window_48"); } }

        internal static System.Drawing.Bitmap Play_32 { get { return Get("Play_32"); } }

        internal static System.Drawing.Bitmap Playlists_48 { get { return Get("Playlists_48"); } }

        internal static System.Drawing.Bitmap Save_48 { get { return Get("Save_48"); } }

        internal static System.Drawing.Bitmap Search_48 { get { return Get("Search_48"); } }

        internal static System.Drawing.Bitmap Zip_Alt_32 { get { return Get("Zip_Alt_32"); } }

        internal static System.Drawing.Bitmap agt_pause_queue_32 { get { return Get("agt_pause_queue_32"); } }

        internal static System.Drawing.Bitmap button_cancel_48 { get { return Get("button_cancel_48"); } }

        internal static System.Drawing.Bitmap download_32 { get { return Get("download_32"); } }

        internal static System.Drawing.Bitmap queue_32 { get { return Get("queue_32"); } }

        internal static System.Drawing.Bitmap queue_48 { get { return Get("queue_48"); } }
    }
}
