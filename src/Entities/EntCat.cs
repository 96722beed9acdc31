namespace ClassLibraryEntities
{
    public class EntCat
    {
        /// <summary>
        /// Only the name is passed; Category numbers rows itself from 1.
        /// </summary>
        public string catname { get; set; }
    }
}
