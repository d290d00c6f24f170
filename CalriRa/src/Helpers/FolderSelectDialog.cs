using System.Windows.Forms;

namespace CalriRa.Helpers
{
    /// <summary>
    /// Lets the user pick a folder, starting in InitialDirectory; FileName is the folder picked.
    /// </summary>
    public class FolderSelectDialog
    {
        public string InitialDirectory { get; set; }

        public string FileName { get; private set; }

        /// <summary>
        /// True when the user picked a folder.
        /// </summary>
        public bool ShowDialog()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = InitialDirectory, ShowNewFolderButton = true })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return false;

                FileName = dialog.SelectedPath;
                return true;
            }
        }
    }
}
