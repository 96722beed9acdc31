namespace ClassLibraryEntities
{
    public class EntNewsPaperPages
    {
        /// <summary>
        /// The single-page lookup and the region lookups take this title.
        /// </summary>
        public string pagetitle { get; set; }
        public string pageimageUrl { get; set; }
    }
}
