-- The newspaper site's database: the tables and the stored procedures that the DAL calls.
CREATE TABLE Category (catid INTEGER IDENTITY(1,1) PRIMARY KEY, catname NVARCHAR(200))
GO
CREATE TABLE Writer (writerid INTEGER IDENTITY(1,1) PRIMARY KEY, englishname NVARCHAR(200), urduname NVARCHAR(200),
    imageurl NVARCHAR(500), phone NVARCHAR(50), email NVARCHAR(200))
GO
CREATE TABLE Employee (id INT PRIMARY KEY, Fname NVARCHAR(100))
GO
CREATE TABLE LatestNews (newsid INTEGER IDENTITY(1,1) PRIMARY KEY, newstitle NVARCHAR(500),
    newsdetails NVARCHAR(4000), imgurl NVARCHAR(500), thumnail NVARCHAR(500))
GO
CREATE TABLE Magazine (magazineid INTEGER IDENTITY(1,1) PRIMARY KEY, createdon DATETIME DEFAULT CURRENT_TIMESTAMP)
GO
CREATE TABLE MagazinePages (pageid INTEGER IDENTITY(1,1) PRIMARY KEY, magazineid INT, pageurl NVARCHAR(500),
    title NVARCHAR(500), writerid INT)
GO
CREATE TABLE NewsPaperPages (npid INTEGER IDENTITY(1,1) PRIMARY KEY, pagetitle NVARCHAR(500),
    pageimageUrl NVARCHAR(500))
GO
CREATE TABLE NewsDetail (ndid INTEGER IDENTITY(1,1) PRIMARY KEY, pagetitle NVARCHAR(500), coordinate NVARCHAR(500),
    NewsHeading NVARCHAR(500), NewsDetails NVARCHAR(4000), ImageUrl NVARCHAR(500))
GO
CREATE PROCEDURE SP_SaveCategories @catname NVARCHAR(200) AS
INSERT INTO Category (catname) VALUES (@catname)
GO
CREATE PROCEDURE SP_SavewriterInfo @englishname NVARCHAR(200), @urduname NVARCHAR(200), @imageurl NVARCHAR(500),
    @phone NVARCHAR(50), @email NVARCHAR(200) AS
INSERT INTO Writer (englishname, urduname, imageurl, phone, email) VALUES (@englishname, @urduname, @imageurl, @phone, @email)
GO
CREATE PROCEDURE SP_SaveEmployee @id INT, @Fname NVARCHAR(100) AS
INSERT INTO Employee (id, Fname) VALUES (@id, @Fname)
GO
CREATE PROCEDURE SP_SaveLatesNews @newstitle NVARCHAR(500), @newsdetails NVARCHAR(4000), @imgurl NVARCHAR(500),
    @thumnail NVARCHAR(500) AS
INSERT INTO LatestNews (newstitle, newsdetails, imgurl, thumnail) VALUES (@newstitle, @newsdetails, @imgurl, @thumnail)
GO
CREATE PROCEDURE SP_GetTopFourLatesNews AS
SELECT TOP 4 newsid, newstitle, newsdetails, imgurl, thumnail FROM LatestNews ORDER BY newsid DESC
GO
CREATE PROCEDURE SP_GetLatesNewsDetailById @nid INT AS
SELECT newsid, newstitle, newsdetails, imgurl, thumnail FROM LatestNews WHERE newsid = @nid
GO
CREATE PROCEDURE SP_Magazine_Create AS
INSERT INTO Magazine (createdon) VALUES (CURRENT_TIMESTAMP)
GO
CREATE PROCEDURE SP_MagazinePages_Create @magazineid INT, @pageurl NVARCHAR(500), @title NVARCHAR(500),
    @writerid INT AS
INSERT INTO MagazinePages (magazineid, pageurl, title, writerid) VALUES (@magazineid, @pageurl, @title, @writerid)
GO
CREATE PROCEDURE SP_SaveNewsPageInfo @pagetitle NVARCHAR(500), @pageimageUrl NVARCHAR(500) AS
INSERT INTO NewsPaperPages (pagetitle, pageimageUrl) VALUES (@pagetitle, @pageimageUrl)
GO
CREATE PROCEDURE SP_SaveNewsDetail @pagetitle NVARCHAR(500), @coordinate NVARCHAR(500), @NewsHeading NVARCHAR(500),
    @NewsDetails NVARCHAR(4000), @ImageUrl NVARCHAR(500) AS
INSERT INTO NewsDetail (pagetitle, coordinate, NewsHeading, NewsDetails, ImageUrl)
VALUES (@pagetitle, @coordinate, @NewsHeading, @NewsDetails, @ImageUrl)
GO
CREATE PROCEDURE SP_GetAllNewsPaperAdmin AS
SELECT npid, pagetitle, pageimageUrl FROM NewsPaperPages ORDER BY npid
GO
CREATE PROCEDURE SP_GetNewsPageimages AS
SELECT pagetitle, pageimageUrl FROM NewsPaperPages ORDER BY npid
GO
CREATE PROCEDURE Sp_DeleteNewsPaperPage @npid INT AS
DELETE FROM NewsPaperPages WHERE npid = @npid
GO
CREATE PROCEDURE SP_GetNewsImageCoordinates @pagetitle NVARCHAR(500) AS
SELECT ndid, pagetitle, coordinate, NewsHeading FROM NewsDetail WHERE pagetitle = @pagetitle ORDER BY ndid
GO
CREATE PROCEDURE SP_NewsPageimageByPageNo @pagetitle NVARCHAR(500) AS
SELECT npid, pagetitle, pageimageUrl FROM NewsPaperPages WHERE pagetitle = @pagetitle
GO
CREATE PROCEDURE SP_ReadNewsDetailsById @pagetitle NVARCHAR(500), @coordinate NVARCHAR(500) AS
SELECT NewsHeading, NewsDetails, ImageUrl FROM NewsDetail WHERE pagetitle = @pagetitle AND coordinate = @coordinate
GO
