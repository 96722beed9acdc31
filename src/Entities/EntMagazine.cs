namespace ClassLibraryEntities
{
    public class EntMagazine
    {
        /// <summary>
        /// Stored as given in MagazinePages, after the table's own id.
        /// </summary>
        public int magazineid { get; set; }
        public string pageurl { get; set; }
        public string title { get; set; }
        public int writerid { get; set; }
    }
}
