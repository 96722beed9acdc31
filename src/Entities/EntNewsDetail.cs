namespace ClassLibraryEntities
{
    public class EntNewsDetail
    {
        /// <summary>
        /// Ties a region to its page by title, not by id.
        /// </summary>
        public string pagetitle { get; set; }
        public string coordinate { get; set; }
        public string Heading { get; set; }
        public string NewsDetails { get; set; }
        public string ImageUrl { get; set; }
    }
}
