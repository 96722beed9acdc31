namespace ClassLibraryEntities
{
    public class EntWriter
    {
        /// <summary>
        /// Urdu script here is read back unchanged by the tests.
        /// </summary>
        public string englishname { get; set; }
        public string urduname { get; set; }
        public string imageurl { get; set; }
        public string phone { get; set; }
        public string email { get; set; }
    }
}
