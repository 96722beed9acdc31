using ClassLibraryEntities;
using System.Data.SqlClient;

namespace ClassLibraryDAL
{
    public class DalCategory
    {
        /// <summary>
        /// Takes the category entity but runs no command; nothing reaches the database.
        /// </summary>
        public static void SaveCategories(EntCat ec)
        {
        }
    }
}
