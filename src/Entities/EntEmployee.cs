namespace ClassLibraryEntities
{
    public class EntEmployee
    {
        /// <summary>
        /// Id is stored as given, not generated by the table.
        /// </summary>
        public int Id { get; set; }
        public string Fname { get; set; }
    }
}
