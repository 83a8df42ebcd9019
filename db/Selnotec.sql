-- Main database "Selnotec" (connection string DBCONNSTR).
-- Tables and stored procedures that the jobs use, in their plainest working form.
-- Schema only: tests and the example insert their own rows.

------------------------------------------------------------------------------------------
-- Regions and delivery: src/Product/Area.aspx.cs, src/Shopping/AreaStorehouse.cs
-- Region ids are the administrative codes: province 330000, city 330100, district 330102.
------------------------------------------------------------------------------------------

CREATE TABLE Province (
    ProvinceID int          NOT NULL PRIMARY KEY,
    Province   nvarchar(40) NOT NULL,
    IsShow     bit          NOT NULL DEFAULT 1
)
GO

CREATE TABLE City (
    CityID   int          NOT NULL PRIMARY KEY,
    CityName nvarchar(50) NOT NULL,
    father   int          NOT NULL,                 -- Province.ProvinceID
    IsShow   bit          NOT NULL DEFAULT 1
)
GO

CREATE TABLE Area (
    AreaID           int           NOT NULL PRIMARY KEY,
    Area             nvarchar(60)  NOT NULL,        -- district name used for look-ups
    AreaName         nvarchar(60)  NULL,            -- district name as listed to the user
    father           int           NOT NULL,        -- City.CityID
    IsShow           bit           NOT NULL DEFAULT 1,
    ExpressCompanyID int           NULL,
    remark           nvarchar(200) NULL
)
GO

-- Warehouse that serves a region (district, city or province id).
CREATE TABLE AreaStorehouse (
    ID        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AreaID    int         NOT NULL,
    HouseCode varchar(10) NOT NULL                  -- warehouse.warehouseID, e.g. '0101'
)
GO

CREATE TABLE warehouse (
    warehouseID   varchar(10)  NOT NULL PRIMARY KEY,
    warehouseName nvarchar(50) NOT NULL,
    [Enable]      bit          NOT NULL DEFAULT 1
)
GO

-- Delivery methods.
CREATE TABLE [transfer] (
    TransferID  int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Transferway nvarchar(50) NOT NULL,
    IsEnable    bit          NOT NULL DEFAULT 1
)
GO

-- Delivery methods offered in a district, with their price.
CREATE TABLE areatransfer (
    ID            int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AreaID        int   NOT NULL,                   -- Area.AreaID
    TransferID    int   NOT NULL,                   -- transfer.TransferID
    TransferPrice money NOT NULL DEFAULT 0
)
GO

-- Which warehouse delivers a district by a delivery method, how fast, and the services offered.
CREATE TABLE areaexpress (
    ID            int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AreaID        int          NOT NULL,            -- Area.AreaID
    TransferID    int          NOT NULL,            -- transfer.TransferID
    HouseCode     varchar(10)  NOT NULL,            -- warehouse.warehouseID
    LimitTime     nvarchar(50) NULL,                -- delivery time, as shown to the user
    IsReplacement bit          NOT NULL DEFAULT 0,  -- exchange on delivery
    IsPos         bit          NOT NULL DEFAULT 0   -- card payment on delivery
)
GO

------------------------------------------------------------------------------------------
-- Products and their code (QR) pictures: src/Product/Product_Upload_code.cs
------------------------------------------------------------------------------------------

CREATE TABLE Product (
    ProductCode nvarchar(15)  NOT NULL PRIMARY KEY,
    ProductName nvarchar(100) NOT NULL
)
GO

CREATE TABLE w_Product_Color_Photo (
    ID        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ProductID nvarchar(15) NOT NULL,                -- Product.ProductCode
    Url       nvarchar(50) NULL                     -- picture file name
)
GO

CREATE INDEX IX_w_Product_Color_Photo_ProductID ON w_Product_Color_Photo (ProductID)
GO

-- One page of products with their code pictures (one row per picture; a product without a
-- picture has one row with Url NULL), ordered by product code. @ProductID, when given, keeps
-- the products whose code starts with it. @RecordCount returns the number of rows of all pages.
-- Columns: ROWID (1-based position), ProductID (the product code), Url, ProductName.
CREATE PROCEDURE w_Product_Code_List_V3
    @IndexPage   int = 1,
    @PageSize    int = 20,
    @RecordCount int = 0 OUTPUT,
    @ProductID   nvarchar(15) = NULL
AS
BEGIN
    SET NOCOUNT ON

    IF @IndexPage IS NULL OR @IndexPage < 1 SET @IndexPage = 1
    IF @PageSize IS NULL OR @PageSize < 1 SET @PageSize = 20

    DECLARE @prefix nvarchar(16)
    SET @prefix = isnull(ltrim(rtrim(@ProductID)), '') + '%'

    SELECT @RecordCount = count(*)
      FROM Product AS b
      LEFT JOIN w_Product_Color_Photo AS a ON a.ProductID = b.ProductCode
     WHERE b.ProductCode LIKE @prefix;

    WITH cache AS (
        SELECT ROW_NUMBER() OVER (ORDER BY b.ProductCode, a.ID) AS ROWID,
               b.ProductCode AS ProductID,
               a.Url,
               b.ProductName
          FROM Product AS b
          LEFT JOIN w_Product_Color_Photo AS a ON a.ProductID = b.ProductCode
         WHERE b.ProductCode LIKE @prefix
    )
    SELECT ROWID, ProductID, Url, ProductName
      FROM cache
     WHERE ROWID BETWEEN (@IndexPage - 1) * @PageSize + 1 AND @IndexPage * @PageSize
     ORDER BY ROWID

    RETURN 0
END
GO
