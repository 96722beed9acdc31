using System;
using System.Data;
using ClassLibraryDAL;
using ClassLibraryEntities;

namespace Example
{
    // Uses the library as a page of the site would; the SQL Server stand-in must be listening on port 1433.
    class Program
    {
        static void Main()
        {
            // The page is saved first, and its regions refer to it by the title "Page 1" rather
            // than by an id.
            DalNewPaperPages.SaveNewsPaperPage(new EntNewsPaperPages { pagetitle = "Page 1", pageimageUrl = "p1.jpg" });
            DalNewPaperPages.SaveNewsDetail(new EntNewsDetail { pagetitle = "Page 1", coordinate = "0,0,400,300",
                Heading = "Budget passed", NewsDetails = "The assembly passed the budget.", ImageUrl = "budget.jpg" });
            DalNewPaperPages.SaveNewsDetail(new EntNewsDetail { pagetitle = "Page 1", coordinate = "0,300,400,600",
                Heading = "Rain expected", NewsDetails = "Rain is expected this week.", ImageUrl = "rain.jpg" });
            foreach (DataRow row in DalNewPaperPages.GetAllNewsPageAndCoordinate("Page 1").Rows)
            {
                Console.WriteLine("Region " + row["coordinate"] + ": " + row["NewsHeading"]);
            }
            // Rows[0] throws IndexOutOfRangeException if no region of the page has exactly this
            // coordinate text.
            DataRow news = DalNewPaperPages.ReadNewsDetails("Page 1", "0,300,400,600").Rows[0];
            Console.WriteLine("Clicked 0,300,400,600: " + news["NewsHeading"] + ". " + news["NewsDetails"]);
            // Five items are saved so the top-four listing drops one: it prints News 5 down to
            // News 2.
            for (int i = 1; i <= 5; i++)
            {
                // Empty strings rather than null, since a null title fails with SQL error 201.
                DalLatestNews.SaveLatesNews(new EntLatestNews { newstitle = "News " + i, newsdetails = "", imgurl = "", thumnail = "" });
            }
            foreach (DataRow row in DalLatestNews.GetTopFourLatesNews().Rows)
            {
                Console.WriteLine("Newest: " + row["newstitle"]);
            }
        }
    }
}
