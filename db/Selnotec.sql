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
    ProductCode    nvarchar(15)  NOT NULL PRIMARY KEY,
    ProductName    nvarchar(100) NOT NULL,
    RootCode       int           NOT NULL DEFAULT 0,  -- DictProduct.RootCode (first digit of the code)
    DirCode        int           NOT NULL DEFAULT 0,  -- DictCategory.CategoryCode within RootCode
    BrandID        int           NULL,              -- Brand.BrandID
    Intro          ntext         NULL,              -- description shown on the product page
    Unit           nvarchar(10)  NULL,              -- unit of sale, e.g. 件
    VPrice         money         NOT NULL DEFAULT 0,  -- list (market) price
    Price          money         NOT NULL DEFAULT 0,  -- selling price
    SPrice         money         NULL,              -- special price, NULL or 0 when none
    Storage        int           NOT NULL DEFAULT 0,  -- stock of all sizes
    AlarmNum       int           NOT NULL DEFAULT 0,  -- low-stock alarm level
    IsOff          bit           NOT NULL DEFAULT 0,  -- 1: off the shelves
    IsDuanMa       bit           NOT NULL DEFAULT 0,  -- 1: broken sizes (断码)
    IsClear        bit           NOT NULL DEFAULT 0,  -- 1: clearance (甩卖尾货)
    IsPoint        bit           NOT NULL DEFAULT 0,  -- 1: gives points (积分商品)
    SalesFlag      int           NOT NULL DEFAULT 0,  -- promotion kind; 2: limited purchase
    LatestIsOnTime datetime      NULL               -- last time it went on the shelves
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

------------------------------------------------------------------------------------------
-- Members and orders: src/Users/Users.cs, src/Shopping/Prize.cs, src/Shopping/WebSourceCookie.cs,
-- src/Else/OrderForm.cs
------------------------------------------------------------------------------------------

CREATE TABLE Users (
    UserID                int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UserName              nvarchar(50)  NOT NULL UNIQUE,   -- login name (often the e-mail)
    UserPwd               varchar(32)   NULL,              -- upper-case hex MD5 of the password
    Email                 nvarchar(100) NULL,
    TrueName              nvarchar(50)  NULL,
    Sex                   int           NOT NULL DEFAULT 0,
    Mobile                varchar(20)   NULL,
    Phone                 varchar(30)   NULL,
    Province              nvarchar(40)  NULL,
    City                  nvarchar(50)  NULL,
    Area                  nvarchar(60)  NULL,
    Address               nvarchar(200) NULL,
    Postalcode            varchar(10)   NULL,
    Vocation              nvarchar(50)  NULL,
    Answer                nvarchar(100) NULL,              -- security answer
    LevelID               int           NOT NULL DEFAULT 0,-- 0 Normal, 1 VIP, 2 SVIP
    UserType              int           NOT NULL DEFAULT 0,
    WebSourceID           int           NOT NULL DEFAULT 0,-- affiliate source at sign-up (WebSourceId cookie)
    WebSourceUserName     nvarchar(50)  NULL,
    WebSourceSon_UserName nvarchar(50)  NULL,
    RegTime               datetime      NULL,
    LastLogin             datetime      NULL
)
GO

-- Column order matters: Users.Update_User_Info_Ex inserts with VALUES(UserID, Birthday, Interest, SelfIntro).
CREATE TABLE UserDetail (
    UserID    int            NOT NULL PRIMARY KEY,     -- Users.UserID
    Birthday  datetime       NULL,
    Interest  nvarchar(200)  NULL,
    SelfIntro nvarchar(1000) NULL
)
GO

CREATE TABLE OrderForm (
    FormCode              bigint        NOT NULL PRIMARY KEY,
    UserID                int           NOT NULL,
    UserName              nvarchar(50)  NULL,
    UserTrueName          nvarchar(50)  NULL,
    Email                 nvarchar(100) NULL,
    Price                 money         NOT NULL DEFAULT 0,  -- goods
    TransferPrice         money         NOT NULL DEFAULT 0,  -- delivery
    AdditionalPrice       money         NOT NULL DEFAULT 0,
    PaidPrice             money         NOT NULL DEFAULT 0,
    PaymentTypeID         varchar(10)   NULL,
    HouseCode             varchar(10)   NULL,                -- warehouse.warehouseID
    Status                int           NOT NULL DEFAULT 0,  -- -1 and -5: cancelled / invalid
    PostTime              datetime      NULL,
    WebSourceUserName     nvarchar(50)  NULL,
    WebSourceSon_UserName nvarchar(50)  NULL
)
GO

-- Detail lines of an order.
CREATE TABLE OrderDetail (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    FormCode    bigint        NOT NULL,                  -- OrderForm.FormCode
    ProductCode nvarchar(15)  NOT NULL,
    ProductName nvarchar(100) NULL,
    Size        nvarchar(20)  NULL,
    Unit        nvarchar(10)  NULL,
    OrderAmount int           NOT NULL DEFAULT 1,
    SellPrice   money         NOT NULL DEFAULT 0,
    Discount    float         NOT NULL DEFAULT 0,
    PremiumID   int           NOT NULL DEFAULT 0,
    SuitCode    varchar(20)   NULL,                      -- '0' when not part of a suit
    SuitRowNo   int           NOT NULL DEFAULT 0         -- -2019 for points prizes
)
GO

CREATE INDEX IX_OrderDetail_FormCode ON OrderDetail (FormCode)
GO

-- Payment requests of orders; points held by a request count against the member until it is done.
CREATE TABLE OrderPayRequest (
    ID        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    FormCode  bigint   NOT NULL,
    UserID    int      NOT NULL,
    PaidPoint int      NOT NULL DEFAULT 0,
    Status    int      NOT NULL DEFAULT 0,               -- 0 pending, 1 done
    AddTime   datetime NULL
)
GO

-- Coupon SMS deliveries (Users.Update_UserInfo_GiftXml).
CREATE TABLE DeliverInfoLog (
    ID       int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    InfoID   int          NOT NULL,
    InfoType nvarchar(20) NOT NULL,
    AddTime  datetime     NOT NULL
)
GO

------------------------------------------------------------------------------------------
-- Products and categories: src/Product/Product.cs, src/Product/w_Product.cs
-- Product codes: the first digit is DictProduct.RootCode, the second DictCategory.CategoryCode;
-- a clothes code (SKU, Clothes.ClothesCode) is the product code followed by the size.
-- Categories form a tree (w_ProductCategorys.ParentID, 0 at the top); w_CateSelect holds its
-- closure: one row per category and each of its ancestors, itself included.
------------------------------------------------------------------------------------------

-- One row per colour and size of a product (SKU).
CREATE TABLE Clothes (
    ClothesCode nvarchar(20) NOT NULL PRIMARY KEY,
    ProductCode nvarchar(15) NOT NULL,                -- Product.ProductCode
    Color       nvarchar(20) NULL,
    Size        nvarchar(20) NULL,
    ForOrder    int          NOT NULL DEFAULT 0,      -- quantity that can be ordered
    Storage     int          NOT NULL DEFAULT 0,      -- quantity in stock
    IsOff       bit          NOT NULL DEFAULT 0,
    IsShow      bit          NOT NULL DEFAULT 1
)
GO

CREATE INDEX IX_Clothes_ProductCode ON Clothes (ProductCode)
GO

-- Stock of a SKU in a warehouse.
CREATE TABLE Storage (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ProductCode nvarchar(20) NOT NULL,                -- Clothes.ClothesCode
    HouseCode   varchar(10)  NOT NULL,                -- warehouse.warehouseID, e.g. '0101'
    ForOrder    int          NOT NULL DEFAULT 0
)
GO

-- Product lines (first digit of the product code).
CREATE TABLE DictProduct (
    RootCode int          NOT NULL PRIMARY KEY,
    RootName nvarchar(50) NOT NULL
)
GO

-- Categories of a product line (second digit of the product code).
CREATE TABLE DictCategory (
    ID           int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RootCode     int          NOT NULL,               -- DictProduct.RootCode
    CategoryCode int          NOT NULL,
    CategoryName nvarchar(50) NOT NULL
)
GO

-- Property values of a category; ParaNo 7 is the colour, below 5 the descriptive properties.
CREATE TABLE DictProp (
    ID           int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RootCode     int          NOT NULL,
    CategoryCode int          NOT NULL,
    ParaNo       int          NOT NULL,
    PropCode     nvarchar(10) NOT NULL,
    PropName     nvarchar(50) NOT NULL
)
GO

CREATE TABLE Brand (
    BrandID int          NOT NULL PRIMARY KEY,
    Brand   nvarchar(50) NOT NULL
)
GO

-- Pictures of the old product pages.
CREATE TABLE Product_Photo (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ProductCode nvarchar(15)  NOT NULL,
    [Image]     nvarchar(100) NOT NULL,
    IsMain      bit           NOT NULL DEFAULT 0
)
GO

-- Pictures of a product. PhotoType 0: standing/detail, 1: list, 2: more pictures.
CREATE TABLE w_ProductPhotos (
    PhotoID     int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ProductCode nvarchar(15)  NOT NULL,
    PhotoPath   nvarchar(100) NOT NULL,
    PhotoType   int           NOT NULL DEFAULT 0,
    IsMain      bit           NOT NULL DEFAULT 0,
    PhotoSort   int           NOT NULL DEFAULT 0
)
GO

CREATE INDEX IX_w_ProductPhotos_ProductCode ON w_ProductPhotos (ProductCode)
GO

CREATE TABLE Product_Video (
    ID            int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ProductCode   nvarchar(15)  NOT NULL,
    VideoFileName nvarchar(100) NOT NULL
)
GO

-- Products sold before they arrive.
CREATE TABLE w_PreSale (
    ID           int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ProductCode  nvarchar(20)  NOT NULL,
    AddTime      datetime      NOT NULL,
    PrepareState nvarchar(128) NULL
)
GO

-- Suits sold as one item.
CREATE TABLE Suit (
    SuitCode nvarchar(15) NOT NULL PRIMARY KEY,
    Intro    ntext        NULL,
    Price    money        NOT NULL DEFAULT 0,         -- price of the whole suit
    AddTime  datetime     NOT NULL DEFAULT getdate()
)
GO

CREATE TABLE w_Suit_Suggest_Photo (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SuitCode    nvarchar(15)  NOT NULL,               -- Suit.SuitCode
    Note        nvarchar(200) NULL,
    Url         nvarchar(100) NOT NULL,
    Ismain      bit           NOT NULL DEFAULT 0,
    Selectvalue nvarchar(50)  NULL,
    Createtime  datetime      NOT NULL DEFAULT getdate()
)
GO

-- Suits the customer puts together, and their products.
CREATE TABLE SP_SelfSuit (
    SelfCode nvarchar(15) NOT NULL PRIMARY KEY,
    [Text]   ntext        NULL
)
GO

CREATE TABLE SP_SelfDetail (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SelfCode    nvarchar(15) NOT NULL,                -- SP_SelfSuit.SelfCode
    ProductCode nvarchar(15) NOT NULL
)
GO

CREATE TABLE w_SelfSuitPhotos (
    SPID     int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SuitCode nvarchar(15)  NOT NULL,                  -- SP_SelfSuit.SelfCode
    ImgPath  nvarchar(100) NOT NULL,
    IsMain   bit           NOT NULL DEFAULT 0
)
GO

-- Web categories (tree).
CREATE TABLE w_ProductCategorys (
    PCID         int          NOT NULL PRIMARY KEY,
    CategoryName nvarchar(50) NOT NULL,
    ParentID     int          NOT NULL DEFAULT 0
)
GO

-- Closure of the category tree: w_P_PCID lies under PCID (or is PCID).
CREATE TABLE w_CateSelect (
    ID       int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PCID     int NOT NULL,
    w_P_PCID int NOT NULL
)
GO

-- Category of a product.
CREATE TABLE w_ProductsAndCategorys (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ProductCode nvarchar(15) NOT NULL,
    PCID        int          NOT NULL                 -- w_ProductCategorys.PCID
)
GO

-- Properties of a category, their values, and the values of a product.
CREATE TABLE w_CategoryProperty (
    CPID     int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PCID     int          NOT NULL,
    CPNameCN nvarchar(50) NOT NULL
)
GO

CREATE TABLE w_CateProValue (
    CPVID   int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CPID    int          NOT NULL,                    -- w_CategoryProperty.CPID
    CPVname nvarchar(50) NOT NULL,
    CPVDate datetime     NULL
)
GO

CREATE TABLE w_ProCatePro (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ProductCode nvarchar(15) NOT NULL,
    CPVID       int          NOT NULL                 -- w_CateProValue.CPVID
)
GO

-- Styles: a style groups the colours (products) of one design.
CREATE TABLE N_Style_Infomation (
    StyleID int           NOT NULL PRIMARY KEY,
    Name    nvarchar(100) NOT NULL,
    IsOff   bit           NOT NULL DEFAULT 0,
    IsShow  bit           NOT NULL DEFAULT 1
)
GO

CREATE TABLE N_Style_Product (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    StyleID     int          NOT NULL,
    ProductCode nvarchar(15) NOT NULL,
    SortVal     int          NOT NULL DEFAULT 0       -- higher first
)
GO

CREATE TABLE N_Style_Category (
    ID      int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    StyleID int NOT NULL,
    PCID    int NOT NULL
)
GO

CREATE TABLE N_Style_Assess (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ProductCode nvarchar(15) NOT NULL,
    IsShow      bit          NOT NULL DEFAULT 1
)
GO

CREATE TABLE N_Style_Assess_Statistics (
    StyleID     int           NOT NULL PRIMARY KEY,
    Colligation decimal(4, 2) NOT NULL DEFAULT 0      -- average overall mark
)
GO

-- Out-of-stock registrations (缺货登记); FormCode is set once the order is placed.
CREATE TABLE ForOrder_log (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ProductCode nvarchar(20) NOT NULL,                -- Clothes.ClothesCode
    HouseCode   varchar(10)  NOT NULL,
    Price       money        NOT NULL,
    UserID      int          NOT NULL,
    Amount      int          NOT NULL DEFAULT 1,
    AddTime     datetime     NOT NULL,
    FormCode    bigint       NULL
)
GO

-- Traffic sources (advertising channels).
CREATE TABLE WebSource (
    WebSourceID   int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    WebSourceName nvarchar(50) NOT NULL,
    BillingType   int          NOT NULL DEFAULT 0,
    CategoryID    int          NULL
)
GO

CREATE TABLE WebSource_Category (
    ID         int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CategoryID int      NOT NULL,
    AddTime    datetime NOT NULL DEFAULT getdate()
)
GO

-- Limited purchases (限购): a campaign, and how many of each product one customer may buy.
CREATE TABLE w_LimitSales (
    LimitSalesID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Name         nvarchar(50) NOT NULL,
    BeginTime    datetime     NOT NULL,
    EndTime      datetime     NOT NULL
)
GO

CREATE TABLE w_LimitSalesDetail (
    AutoID       int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    LimitSalesID int          NOT NULL,               -- w_LimitSales.LimitSalesID
    ProductCode  nvarchar(15) NOT NULL,
    LimitNum     int          NOT NULL                -- most pieces per customer
)
GO

------------------------------------------------------------------------------------------
-- Cart queries: src/Shopping/Shopping_Car.cs
-- The cart joins its cookie rows (SKUs, i.e. Clothes.ClothesCode) with Product, Clothes,
-- Storage (stock of the warehouse) and w_ProductsAndCategorys; the tables below hold what
-- only the cart needs.
------------------------------------------------------------------------------------------

-- Products of a fixed suit (Suit): how many of each go into one suit, and their price in it.
CREATE TABLE SuitDetail (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SuitCode    nvarchar(15) NOT NULL,                -- Suit.SuitCode
    ProductCode nvarchar(15) NOT NULL,                -- Product.ProductCode
    Amount      int          NOT NULL DEFAULT 1,
    Price       money        NOT NULL DEFAULT 0       -- price of one piece inside the suit
)
GO

-- Products that can be had for points (积分换购): points and cash for one piece.
CREATE TABLE PointProduct (
    ProductCode nvarchar(15) NOT NULL PRIMARY KEY,    -- Product.ProductCode
    Points      int          NOT NULL,
    Price       money        NOT NULL DEFAULT 0
)
GO

-- Gifts of the old rule engine (SalePromotion): the SKUs a rule gives, at what price.
CREATE TABLE SP_Rules_Largess (
    ID        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RulesID   int          NOT NULL,
    ProductID nvarchar(20) NOT NULL,                  -- Clothes.ClothesCode
    Price     money        NOT NULL DEFAULT 0,        -- price of one gift
    GroupInt  int          NOT NULL DEFAULT 0         -- gifts of the same group are chosen among
)
GO

-- Product lists and settings of the old one-off cart campaigns, one row per Kind:
--   '0408'   skirt campaign: Codes = product-code prefixes that trigger it, SuitCodes = prefixes
--            of the products whose Price drops by Price (their SuitRowNo becomes SuitRowNo)
--   '0727'   shoes campaign: Codes = product codes of the shoes; with 2 pairs or more each
--            pair's Price drops by Price
--   'TenPay' Codes = product codes 60 cheaper when paid with TenPay
--   'Sales1', 'Sales2' Codes = product codes of the T-shirt campaign (getSalesProductID(1), (2))
-- Codes and SuitCodes are comma lists; IsPromotion 1 turns the '0408' or '0727' campaign on.
CREATE TABLE Cart_SalesCodes (
    Kind        varchar(20)    NOT NULL PRIMARY KEY,
    Codes       nvarchar(2000) NOT NULL DEFAULT '',
    SuitCodes   nvarchar(2000) NOT NULL DEFAULT '',
    IsPromotion bit            NOT NULL DEFAULT 0,
    Price       money          NOT NULL DEFAULT 0,
    SuitRowNo   int            NOT NULL DEFAULT 0
)
GO

------------------------------------------------------------------------------------------
-- Promotion rules (the old engine): src/Shopping/API.cs, lib/Selnotec.SalePromotion
-- A buy-and-get-gift rule (买赠) of a site (SP_Main(SiteID); the shop is 2) applies while it
-- runs (BeginTime..EndTime, NULL: open) and the cart's products that meet its conditions
-- reach MinQty pieces and MinMoney. The customer then picks up to SelectedCount (at least 1)
-- of its gifts (SP_Rules_Largess, in the cart section above), all from one GroupInt.
------------------------------------------------------------------------------------------

-- IsOptional 0: the gifts are listed with the cart (API.WebRulesList, cookie MustHasSKU);
-- 1: they are offered when the order is placed (API.NoLagessData, cookie NotMustHasSKU).
CREATE TABLE SP_Rules (
    RulesID       int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RulesName     nvarchar(100) NOT NULL,
    SiteID        int           NOT NULL DEFAULT 2,
    BeginTime     datetime      NULL,
    EndTime       datetime      NULL,
    IsOptional    bit           NOT NULL DEFAULT 0,
    SelectedCount int           NOT NULL DEFAULT 1,  -- how many gifts may be picked
    MinQty        int           NOT NULL DEFAULT 1,  -- pieces of condition products needed
    MinMoney      money         NOT NULL DEFAULT 0   -- their amount needed (price x qty)
)
GO

-- Condition products of a rule: a product code or its start (a product line, a category);
-- a SKU counts when it starts with one of them. A rule without rows counts every product.
CREATE TABLE SP_Rules_Product (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RulesID     int          NOT NULL,                -- SP_Rules.RulesID
    ProductCode nvarchar(20) NOT NULL
)
GO

CREATE INDEX IX_SP_Rules_Product_RulesID ON SP_Rules_Product (RulesID)
GO
