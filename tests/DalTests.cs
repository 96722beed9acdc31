using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ClassLibraryDAL;
using ClassLibraryEntities;
using Xunit;

namespace Tests
{
    // Starts the SQL Server stand-in with src/schema.sql on the port that App.config names.
    public class StandInFixture : IDisposable
    {
        /// <summary>
        /// The data source must be "host,port", for example "localhost,1433" gives 1433; without a
        /// comma, [1] throws.
        /// </summary>
        readonly SqlServer server = new SqlServer("schema.sql",
            int.Parse(new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["khaleejnews"].ConnectionString).DataSource.Split(',')[1]));

        public void Dispose()
        {
            // Pooled connections stay open after each using block; clearing them first lets the
            // server stop.
            SqlConnection.ClearAllPools();
            server.Dispose();
        }
    }

    /// <summary>
    /// One server is shared by every test here, and rows build up across tests, so most checks use
    /// Last or Contains rather than whole tables.
    /// </summary>
    [CollectionDefinition("database")]
    public class DatabaseCollection : ICollectionFixture<StandInFixture>
    {
    }

    [Collection("database")]
    public class DalTests
    {
        // The rows of a table, read with a plain SELECT where no procedure reads it.
        static object[][] Rows(string table)
        {
            using (SqlConnection con = DalHelper.GetConnection())
            {
                DataTable dt = new DataTable();
                // The table name is concatenated, so only fixed names are passed. ORDER BY 1 sorts
                // on the id column, which makes Last the newest row.
                new SqlDataAdapter("SELECT * FROM " + table + " ORDER BY 1", con).Fill(dt);
                return dt.Rows.Cast<DataRow>().Select(r => r.ItemArray).ToArray();
            }
        }

        static string[] Column(DataTable dt, string name)
        {
            // Convert.ToString turns DBNull into an empty string.
            return dt.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[name])).ToArray();
        }

        static EntLatestNews News(string title)
        {
            return new EntLatestNews { newstitle = title, newsdetails = "d", imgurl = "i.jpg", thumnail = "t.jpg" };
        }

        static void SavePage(string title)
        {
            DalNewPaperPages.SaveNewsPaperPage(new EntNewsPaperPages { pagetitle = title, pageimageUrl = title + ".jpg" });
        }

        static void SaveRegion(string page, string coordinate)
        {
            DalNewPaperPages.SaveNewsDetail(new EntNewsDetail { pagetitle = page, coordinate = coordinate, Heading = "h" + coordinate, NewsDetails = "d", ImageUrl = "i.jpg" });
        }

        [Fact]
        public void SaveCategories_StoresEachName()
        {
            DalCategory.SaveCategories(new EntCat { catname = "Sports" });
            DalCategory.SaveCategories(new EntCat { catname = "Business" });
            // The exact ids 1 and 2 hold only while no other test writes Category.
            Assert.Equal(new[] { new object[] { 1, "Sports" }, new object[] { 2, "Business" } }, Rows("Category"));
        }

        [Fact]
        public void SavewriterInfo_StoresEachValueInItsColumn()
        {
            DalWriter.SavewriterInfo(new EntWriter { englishname = "Ali", urduname = "علی", imageurl = "a", phone = "1", email = "a@x" });
            DalWriter.SavewriterInfo(new EntWriter { englishname = "Sara", urduname = "سارہ", imageurl = "s", phone = "2", email = "s@x" });
            Assert.Equal(new[] { new object[] { 1, "Ali", "علی", "a", "1", "a@x" }, new object[] { 2, "Sara", "سارہ", "s", "2", "s@x" } }, Rows("Writer"));
        }

        [Fact]
        public void SaveEmployee_StoresIdAndFirstName()
        {
            DalEmployee.SaveEmployee(new EntEmployee { Id = 42, Fname = "Sana" });
            Assert.Equal(new object[] { 42, "Sana" }, Rows("Employee").Last());
        }

        [Fact]
        public void SaveLatesNews_StoresEveryField()
        {
            DalLatestNews.SaveLatesNews(News("Budget"));
            // Skip(1) drops the generated id.
            Assert.Equal(new object[] { "Budget", "d", "i.jpg", "t.jpg" }, Rows("LatestNews").Last().Skip(1));
        }

        [Fact]
        public void GetTopFourLatesNews_ReturnsTheFourNewest()
        {
            foreach (string title in new[] { "n1", "n2", "n3", "n4", "n5" })
            {
                DalLatestNews.SaveLatesNews(News(title));
            }
            // Newest first; of five saved, n1 falls outside the four.
            Assert.Equal(new[] { "n5", "n4", "n3", "n2" }, Column(DalLatestNews.GetTopFourLatesNews(), "newstitle"));
        }

        [Fact]
        public void GetLatesNewsDetailById_ReturnsThatItem()
        {
            DalLatestNews.SaveLatesNews(News("Wanted"));
            // The id is read back as a string because the lookup takes a string.
            string id = Rows("LatestNews").Last()[0].ToString();
            DalLatestNews.SaveLatesNews(News("Other"));
            Assert.Equal(new[] { "Wanted" }, Column(DalLatestNews.GetLatesNewsDetailById(id), "newstitle"));
        }

        [Fact]
        public void MagazineCreate_StoresAMagazineWithItsTime()
        {
            DalMagazineDetails.MagazineCreate();
            // Single holds only while no other test writes Magazine; [1] is the time, which must
            // be set.
            Assert.NotEqual(DBNull.Value, Assert.Single(Rows("Magazine"))[1]);
        }

        [Fact]
        public void MagazinePagesCreate_StoresThePage()
        {
            DalMagazineDetails.MagazinePagesCreate(new EntMagazine { magazineid = 3, pageurl = "m.jpg", title = "Cover", writerid = 9 });
            Assert.Equal(new object[] { 3, "m.jpg", "Cover", 9 }, Rows("MagazinePages").Last().Skip(1));
        }

        [Fact]
        public void SaveNewsPaperPage_StoresTitleAndImage()
        {
            SavePage("p9");
            Assert.Equal(new object[] { "p9", "p9.jpg" }, Rows("NewsPaperPages").Last().Skip(1));
        }

        [Fact]
        public void GetNewsPageimagesAdmin_ListsThePagesWithTheirIds()
        {
            SavePage("p10");
            // The admin list must match the whole table, with ids, in id order.
            Assert.Equal(Rows("NewsPaperPages"), DalNewPaperPages.SP_GetNewsPageimagesAdmin().Rows.Cast<DataRow>().Select(r => r.ItemArray));
        }

        [Fact]
        public void GetAllNewsPageimages_ListsThePages()
        {
            SavePage("p11");
            Assert.Contains("p11.jpg", Column(DalNewPaperPages.GetAllNewsPageimages(), "pageimageUrl"));
        }

        [Fact]
        public void NewsPageimageByPageNo_ReturnsThatPage()
        {
            SavePage("p12a");
            SavePage("p12b");
            Assert.Equal(new[] { "p12b.jpg" }, Column(DalNewPaperPages.NewsPageimageByPageNo("p12b"), "pageimageUrl"));
        }

        [Fact]
        public void DeleteNewsPageimages_RemovesThePageFromBothLists()
        {
            SavePage("p13");
            // The id column comes back boxed as int, so it is cast before the call.
            DalNewPaperPages.DeleteNewsPageimages((int)Rows("NewsPaperPages").Last()[0]);
            Assert.DoesNotContain("p13", Column(DalNewPaperPages.SP_GetNewsPageimagesAdmin(), "pagetitle"));
            Assert.DoesNotContain("p13", Column(DalNewPaperPages.GetAllNewsPageimages(), "pagetitle"));
        }

        [Fact]
        public void SaveNewsDetail_StoresTheRegion()
        {
            SaveRegion("p14", "1,2");
            Assert.Equal(new object[] { "p14", "1,2", "h1,2", "d", "i.jpg" }, Rows("NewsDetail").Last().Skip(1));
        }

        [Fact]
        public void GetAllNewsPageAndCoordinate_ReturnsThePagesRegions()
        {
            SaveRegion("p15", "0,0,9,9");
            SaveRegion("p15b", "5,5,6,6");
            SaveRegion("p15", "9,9,20,20");
            // Regions of p15b are left out; p15's come back in the order saved.
            Assert.Equal(new[] { "0,0,9,9", "9,9,20,20" }, Column(DalNewPaperPages.GetAllNewsPageAndCoordinate("p15"), "coordinate"));
        }

        [Fact]
        public void ReadNewsDetails_ReturnsTheClickedRegionsNews()
        {
            SaveRegion("p16", "0,0,9,9");
            SaveRegion("p16", "9,9,20,20");
            Assert.Equal(new[] { "h9,9,20,20" }, Column(DalNewPaperPages.ReadNewsDetails("p16", "9,9,20,20"), "NewsHeading"));
        }

        [Fact]
        public void GetData_ReturnsTheProceduresRows()
        {
            SavePage("p17");
            Assert.Contains("p17", Column(DalCrud.GetData("SP_GetNewsPageimages"), "pagetitle"));
            DataTable dt = DalCrud.GetData("SP_NewsPageimageByPageNo", new[] { new SqlParameter("@pagetitle", "p17") });
            Assert.Equal(new[] { "p17.jpg" }, Column(dt, "pageimageUrl"));
        }

        [Fact]
        public void DeleteData_RunsTheProcedure()
        {
            SavePage("p18");
            DalCrud.DeleteData("Sp_DeleteNewsPaperPage", new[] { new SqlParameter("@npid", Rows("NewsPaperPages").Last()[0]) });
            Assert.DoesNotContain("p18", Column(DalNewPaperPages.GetAllNewsPageimages(), "pagetitle"));
        }

        [Fact]
        public void Errors_UnknownProcedureAndNullField()
        {
            // 2812 is SQL Server's error for an unknown procedure; 201 is its error for a
            // parameter that was not supplied, here from the null title.
            Assert.Equal(2812, Assert.Throws<SqlException>(() => DalCrud.GetData("SP_NoSuchProcedure")).Number);
            Assert.Equal(201, Assert.Throws<SqlException>(() => DalLatestNews.SaveLatesNews(News(null))).Number);
        }
    }
}
