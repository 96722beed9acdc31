namespace ClassLibraryEntities
{
    public class EntLatestNews
    {
        /// <summary>
        /// A null title fails with SQL error 201 when saved.
        /// </summary>
        public string newstitle { get; set; }
        public string newsdetails { get; set; }
        public string imgurl { get; set; }
        public string thumnail { get; set; }
    }
}
