namespace Honeywell.CPOpen.Tool.ICS.DAL.Database
{
    /// <summary>
    /// DB holder for CPOpen db
    /// </summary>
    public static class DBFilePathHolder
    {
        /// <summary>
        /// Filepath of database
        /// </summary>
        private static string _filePath;

        /// <summary>
        /// Gets or sets FilePath
        /// </summary>
        public static string FilePath
        {
            // Stays null until a caller sets it; readers depend on startup assigning the path
            // first.
            get
            {
                return _filePath;
            }
            set
            {
                _filePath = value;
            }
        }


    }
}
