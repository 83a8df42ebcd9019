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
    IsShow         bit           NOT NULL DEFAULT 1,  -- 0: hidden from the site's lists
    IsDuanMa       bit           NOT NULL DEFAULT 0,  -- 1: broken sizes (断码)
    IsClear        bit           NOT NULL DEFAULT 0,  -- 1: clearance (甩卖尾货)
    IsPoint        bit           NOT NULL DEFAULT 0,  -- 1: gives points (积分商品)
    SalesFlag      int           NOT NULL DEFAULT 0,  -- promotion kind; 2: limited purchase
    LatestIsOnTime datetime      NULL,              -- last time it went on the shelves
    AddTime        datetime      NULL               -- when it was added
)
GO

CREATE TABLE w_Product_Color_Photo (
    ID        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ProductID nvarchar(15) NOT NULL,                -- Product.ProductCode
    Url       nvarchar(50) NULL,                    -- picture file name
    Prodcutcode  nvarchar(6)  NULL,                 -- first 6 characters of the product codes of one design (Product.Select_ColorList)
    PropCode     nvarchar(10) NULL,                 -- colour: DictProp.PropCode, the 7th character of the product code
    RootCode     int          NULL,                 -- DictProp.RootCode
    CategoryCode int          NULL,                 -- DictProp.CategoryCode
    ParaNo       int          NULL                  -- DictProp.ParaNo (7: colour)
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
    SourceID              int           NOT NULL DEFAULT 0,-- sign-up channel; 104 earns the first-order voucher (Payments.SytenoPrice)
    Source                int           NOT NULL DEFAULT 0,-- usersourcetype.Source: where the account came from
    WebSourceUserName     nvarchar(50)  NULL,
    WebSourceSon_UserName nvarchar(50)  NULL,
    RegTime               datetime      NULL,
    LastLogin             datetime      NULL,
    LastIP                varchar(40)   NULL               -- address of the last login (Selnotec.login UserLogin.addALoginUser)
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
    PhotoSort   int           NOT NULL DEFAULT 0,
    PhotoNote   nvarchar(200) NULL
)
GO

CREATE INDEX IX_w_ProductPhotos_ProductCode ON w_ProductPhotos (ProductCode)
GO

CREATE TABLE Product_Video (
    ID            int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ProductCode   nvarchar(15)  NOT NULL,
    VideoFileName nvarchar(100) NOT NULL,
    VideoNote     nvarchar(200) NULL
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
    SelfCode  nvarchar(15) NOT NULL PRIMARY KEY,
    [Text]    ntext        NULL,
    Amount    int          NOT NULL DEFAULT 0,        -- pieces in one suit
    IsTrue    bit          NOT NULL DEFAULT 1,        -- 1: on sale
    BeginTime datetime     NULL,
    EndTime   datetime     NULL
)
GO

CREATE TABLE SP_SelfDetail (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SelfCode    nvarchar(15) NOT NULL,                -- SP_SelfSuit.SelfCode
    ProductCode nvarchar(15) NOT NULL,
    ProductName nvarchar(100) NULL,                  -- name shown for the product (group) in the suit
    MustNum     int          NOT NULL DEFAULT 0,      -- pieces of it the suit must hold
    BeginTime   datetime     NULL,
    EndTime     datetime     NULL
)
GO

CREATE TABLE w_SelfSuitPhotos (
    SPID     int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SuitCode nvarchar(15)  NOT NULL,                  -- SP_SelfSuit.SelfCode
    ImgPath  nvarchar(100) NOT NULL,
    IsMain   bit           NOT NULL DEFAULT 0,
    ImgNote  nvarchar(200) NULL
)
GO

-- Web categories (tree).
CREATE TABLE w_ProductCategorys (
    PCID         int          NOT NULL PRIMARY KEY,
    CategoryName nvarchar(50) NOT NULL,
    ProCate      nvarchar(50) NULL,                   -- alias (别名): the name part of the category's list URL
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
    PACID       int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ProductCode nvarchar(15) NOT NULL,
    IsNew       bit          NOT NULL DEFAULT 0,      -- 1: the list shows the "new" picture on it here
    PCID        int          NOT NULL                 -- w_ProductCategorys.PCID
)
GO

-- Properties of a category, their values, and the values of a product.
CREATE TABLE w_CategoryProperty (
    CPID     int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PCID     int          NOT NULL,
    CPNameCN nvarchar(50) NOT NULL,
    CPNameEN       nvarchar(50)  NULL,                -- key name, e.g. IsShowOnTheLeftListTree
    CPDefaultValue nvarchar(50)  NULL,                -- value when a product sets none
    CPDescription  nvarchar(200) NULL,
    CPUnit         nvarchar(10)  NULL,                -- unit of the values, e.g. cm
    CPSort         int           NOT NULL DEFAULT 0,  -- order in the filter bar
    CPIsMust       int           NOT NULL DEFAULT 0,  -- 1: a product must pick a value
    CPShowType     int           NOT NULL DEFAULT 1,  -- 1 drop-down (下拉框), 3 check boxes (复选框)
    CPAddTime      datetime      NULL,
    CPIsValid      int           NOT NULL DEFAULT 0,  -- 1 in use (有效), as the admin tables read it
    CPUpdateTime   datetime      NULL,
    CPOperator     nvarchar(50)  NULL,                -- admin who last changed it
    CPIsQuery      int           NOT NULL DEFAULT 1   -- 1: a filter of the list pages (for search), 0: not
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
    IsShow      bit          NOT NULL DEFAULT 1,
    UserID      int           NOT NULL DEFAULT 0,  -- Users.UserID; -9: anonymous, UserName holds the name shown
    UserName    nvarchar(50)  NULL,
    Title       nvarchar(100) NULL,
    Content     nvarchar(1000) NULL,
    Colligation int           NOT NULL DEFAULT 5,  -- marks 1..5: overall, look, comfort
    Appearance  int           NOT NULL DEFAULT 5,
    Comfort     int           NOT NULL DEFAULT 5,
    [Match]     int           NOT NULL DEFAULT 0,  -- size fits: 0 yes, 1 small, 2 large
    Size        nvarchar(20)  NULL,                -- size bought
    Thickness   int           NULL,                -- feel, NULL when not given
    Weight      int           NULL,
    Soft        int           NULL,
    Breathable  int           NULL,
    IsHot       bit           NOT NULL DEFAULT 0,  -- featured review
    ReText      nvarchar(1000) NULL,               -- the shop's reply
    AddTime     datetime      NOT NULL DEFAULT getdate()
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
    CategoryName nvarchar(50) NULL,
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

------------------------------------------------------------------------------------------
-- Mail: src/Email/EmailSend.cs (and Config.PayMentcheck)
------------------------------------------------------------------------------------------

-- Where accounts come from, and whether such users accept the shop's mail.
CREATE TABLE usersourcetype (
    Source       int          NOT NULL PRIMARY KEY,     -- Users.Source
    SourceName   nvarchar(50) NOT NULL,
    AllowSendMsg bit          NULL
)
GO

-- Payment methods paid online (bank cards, Alipay, ...); cash on delivery and post are not listed.
CREATE TABLE w_Online_Payment (
    PaymentTypeID nvarchar(5)  NOT NULL PRIMARY KEY,
    PaymentName   nvarchar(50) NOT NULL
)
GO

------------------------------------------------------------------------------------------
-- Users: login, staff login, referral, points for a gift card: src/Users/Login.cs,
-- src/Else/Admin_Users.cs, src/Shopping/Prize.cs (addntegral), src/Users/Exchange.cs and
-- lib/Selnotec.www.DatasInfo/Proc/Exchange.cs (the profile of src/Users/UserDetail_New.cs lives in Users and UserDetail above)
------------------------------------------------------------------------------------------

-- Staff of the shop's back office; Admin_Users.Select compares the password as stored.
CREATE TABLE Admin_Users (
    AdminUserID   int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AdminUserName nvarchar(50) NOT NULL UNIQUE,
    AdminPassWord nvarchar(50) NOT NULL
)
GO

-- Registrations a member brought in (MSN recommend), with the address the request came from.
CREATE TABLE w_MSN_Recommend (
    ID              int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RegUserID       int           NOT NULL,              -- Users.UserID of the new member
    RegEmail        nvarchar(100) NULL,
    RecommendUserID int           NOT NULL,              -- Users.UserID of the member who recommended
    GetPoint        int           NOT NULL DEFAULT 0,
    UserIP          nvarchar(50)  NULL,
    AddTime         datetime      NOT NULL DEFAULT getdate()
)
GO

-- Points account of a member: the member service keeps its balance here (the stand-in does), and the
-- gift-card and partner exchanges and the points auction (w_PointAuctionOper) draw on it.
CREATE TABLE UserPoint (
    UserID int NOT NULL PRIMARY KEY,                     -- Users.UserID
    Points int NOT NULL DEFAULT 0
)
GO

-- Gift-card batches that can be had for points (Exchange.ExchangeGiftCard): one card of the
-- batch (a GiftCard row with this Batch and UserID 0, see "Gift cards") for Points points.
-- A batch not listed here is not exchangeable.
CREATE TABLE GiftCardExchange (
    CardNoBatch nvarchar(20) NOT NULL PRIMARY KEY,       -- GiftCard.Batch
    Points      int          NOT NULL
)
GO

-- Cards handed out for points; a member gets at most one card of a batch a day.
CREATE TABLE GiftCardExchangeLog (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UserID      int          NOT NULL,
    CardNoBatch nvarchar(20) NOT NULL,
    CardID      nvarchar(30) NOT NULL,                   -- GiftCard.CardID
    Points      int          NOT NULL,
    AddTime     datetime     NOT NULL
)
GO

------------------------------------------------------------------------------------------
-- Content: src/Publish/PublishBL.cs, src/ClothesCollege/ClothesCollegeBL.cs,
-- src/ClothesCollege/SchoolBL.cs, src/Ads/AdsManage.cs
-- Static publishing: a type (its English name is the folder) has channels (a page and its
-- template); a channel has areas whose code is edited in EditingCode and published into
-- NormalCode. Clothes college (搭配学院): article types, articles, the pages of a multi-page
-- article, the products an article shows, and the recommended list.
------------------------------------------------------------------------------------------

CREATE TABLE w_PublishType (
    PublID    int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PubName   nvarchar(50) NOT NULL,
    PubEnName nvarchar(50) NULL
)
GO

CREATE TABLE w_PublishChannels (
    ChannelID           int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PublID              int           NOT NULL,                -- w_PublishType.PublID
    ChannelName         nvarchar(50)  NOT NULL,
    ChannelPath         nvarchar(200) NULL,
    ChannelTemplatePath nvarchar(200) NULL,
    IsUsing             int           NOT NULL DEFAULT 1,
    AddTime             datetime      NULL,
    LastUpdateTime      datetime      NULL
)
GO

CREATE TABLE w_PublishChannelArea (
    AreaID         int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ChannelID      int           NOT NULL,                     -- w_PublishChannels.ChannelID
    AreaName       nvarchar(50)  NOT NULL,
    ReplaceContent nvarchar(100) NULL,                         -- keyword replaced in the template
    EditingCode    ntext         NULL,                         -- code being edited
    NormalCode     ntext         NULL,                         -- published code
    AddTime        datetime      NULL,
    EditTime       datetime      NULL,
    LastUpTime     datetime      NULL                          -- last published
)
GO

-- Article types; PCID is the parent type (0 at the top).
CREATE TABLE w_ClothsCollege (
    CID   int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CName nvarchar(50)  NOT NULL,
    PCID  int           NOT NULL DEFAULT 0,
    CInfo nvarchar(500) NULL
)
GO

CREATE TABLE w_ClothesTopicList (
    CTLID         int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CID           int           NOT NULL,                      -- w_ClothsCollege.CID
    w_CTLNameEn   nvarchar(200) NULL,
    CTLName       nvarchar(200) NOT NULL,
    CTLContent    ntext         NULL,
    CTLAddDate    datetime      NULL,
    CTLUpdateDate datetime      NULL
)
GO

-- Pages of a multi-page article. Column order matters: ClothesCollegeBL.InsContentDB_Pagechild
-- inserts with VALUES(TopicID, PagerContent, PageIndex).
CREATE TABLE w_ClothesTopicPageList (
    id           int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    TopicID      int   NOT NULL,                               -- w_ClothesTopicList.CTLID
    PagerContent ntext NULL,
    PageIndex    int   NOT NULL
)
GO

CREATE TABLE w_ClothesAndProduct (
    CTLID       int          NOT NULL,                         -- w_ClothesTopicList.CTLID
    ProductCode nvarchar(15) NOT NULL                          -- Product.ProductCode
)
GO

-- Articles on the recommended list of the front end.
CREATE TABLE w_ClothsCollegeCommend (
    ID      int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CTLID   int      NOT NULL,                                 -- w_ClothesTopicList.CTLID
    AddTime datetime NULL
)
GO

-- Advertisement slots: the pages fetch an ad by its adsID.
CREATE TABLE w_AdvertiseList (
    adsID      nvarchar(50)  NOT NULL PRIMARY KEY,
    adsName    nvarchar(100) NULL,
    adsContent ntext         NULL,                             -- the ad's HTML (picture and link)
    UpdateTime datetime      NULL
)
GO

------------------------------------------------------------------------------------------
-- Promotions (the new engine) and addresses: lib/Selnotec.Services (Promotions),
-- src/Shopping/Cart.cs, src/Shopping/SelfSuit.cs, src/Users/Addressee.cs,
-- lib/Selnotec.www.DatasInfo/Proc/Present.cs, Proc/Select.Cart.cs
-- A promotion runs while IsEnabled and BeginTime <= now <= EndTime, for buyers of its
-- CustomerLevel and MediumId (NULL: everyone). Its products are those in PromotionProduct rows
-- without CriteriaID (none: every product); a product flagged with a special offer type
-- (特价, 断码清货, 限量, 积分专享, ...) takes part only when AllowedSpecialOfferType lists it.
-- PromotionType:
--   'MoreBuyMoreDiscount' buying MinAmount pieces of its products (PromotionTier) pays Discount
--                         of the price (0.9: 10% off), the best tier reached counts
--   'Reach'               its products reaching MinMoney (PromotionTier) take Discount yuan off
--   'Present'             its products reaching the first tier give the presents of PromotionPresent
--   'FreeFreight'         the cart's discounted total reaching MinMoney (PromotionTier) ships free
--   'VIP'                 buyers of CustomerLevel pay Rate of the price (0.95)
--   'GivenPoint'          its products give Rate points per yuan paid
--   'CustomSuit'          a DIY suit (PromotionID = SP_SelfSuit.SelfCode) of Amount pieces chosen
--                         by its criteria (PromotionCriteria) costs Price
------------------------------------------------------------------------------------------

CREATE TABLE Promotion (
    PromotionID             nvarchar(15)  NOT NULL PRIMARY KEY,
    Name                    nvarchar(100) NOT NULL,
    PromotionType           varchar(30)   NOT NULL,
    BeginTime               datetime      NOT NULL,
    EndTime                 datetime      NOT NULL,
    IsEnabled               bit           NOT NULL DEFAULT 1,
    AllowedSpecialOfferType nvarchar(200) NOT NULL DEFAULT 'None',
    ConflictsWithGiftcard   bit           NOT NULL DEFAULT 0,  -- 1: no gift card on an order using it
    CustomerLevel           nvarchar(20)  NULL,
    MediumId                nvarchar(50)  NULL,                -- traffic source (WebSource cookie)
    Rate                    decimal(9, 4) NOT NULL DEFAULT 0,
    Price                   money         NOT NULL DEFAULT 0,
    Amount                  int           NOT NULL DEFAULT 0,
    PromotionUrl            nvarchar(200) NULL,
    PromoteeUrl             nvarchar(200) NULL,
    SuggestUrl              nvarchar(200) NULL
)
GO

-- Thresholds of a promotion: pieces and amount of its products, and what reaching them gives.
CREATE TABLE PromotionTier (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PromotionID nvarchar(15)   NOT NULL,                 -- Promotion.PromotionID
    MinAmount   int            NOT NULL DEFAULT 0,
    MinMoney    money          NOT NULL DEFAULT 0,
    Discount    decimal(12, 4) NOT NULL DEFAULT 0
)
GO

-- Presents of a 'Present' promotion; an optional present may be left out by the customer.
CREATE TABLE PromotionPresent (
    PresentID   int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PromotionID nvarchar(15) NOT NULL,                   -- Promotion.PromotionID
    IsOptional  bit          NOT NULL DEFAULT 0
)
GO

-- Criteria of a DIY suit (MinCount..MaxCount pieces, 0: no limit), or, with a PresentID, the
-- options of a present (chosen at Price). Their products are the PromotionProduct rows.
CREATE TABLE PromotionCriteria (
    CriteriaID  int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PromotionID nvarchar(15) NOT NULL,                   -- Promotion.PromotionID
    PresentID   int          NULL,                       -- PromotionPresent.PresentID
    Name        nvarchar(50) NULL,
    MinCount    int          NOT NULL DEFAULT 0,
    MaxCount    int          NOT NULL DEFAULT 0,
    Price       money        NOT NULL DEFAULT 0
)
GO

-- Products of a promotion (CriteriaID NULL) or of a criterion: a product, or a web category.
CREATE TABLE PromotionProduct (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PromotionID nvarchar(15) NOT NULL,                   -- Promotion.PromotionID
    CriteriaID  int          NULL,                       -- PromotionCriteria.CriteriaID
    ProductCode nvarchar(15) NULL,                       -- Product.ProductCode
    PCID        int          NULL                        -- w_ProductCategorys.PCID
)
GO

CREATE INDEX IX_PromotionProduct_PromotionID ON PromotionProduct (PromotionID)
GO

-- Shipping addresses of a member.
CREATE TABLE Addressee (
    AddresseeID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UserID      int           NOT NULL,                  -- Users.UserID
    Addressee   nvarchar(50)  NULL,                      -- name of the receiver
    Province    nvarchar(40)  NULL,                      -- Province.Province
    City        nvarchar(50)  NULL,                      -- City.CityName
    Area        nvarchar(60)  NULL,                      -- Area.Area
    Address     nvarchar(200) NULL,
    Postalcode  varchar(10)   NULL,
    Phone       varchar(30)   NULL,
    MobilePhone varchar(20)   NULL
)
GO

------------------------------------------------------------------------------------------
-- Gift cards: src/Shopping/GiftCards.cs, lib/Selnotec.Card (GiftCard, PassWord)
-- A gift card (礼品卡/代金券) pays for orders up to its balance until EndTime. CardPass holds
-- PassWord.EncryptPW(CardID, password) (SHA-256 of the card number followed by the password,
-- upper-case hex), never the password itself. A card that belongs to a member has UserID set
-- (0: whoever has the password may use it); a card still to be handed out (for example in
-- exchange for points) has UserID 0. GiftCard.Use takes money off the card, ReturnBack puts
-- back at most what an order paid with it; both log the booking in GiftCardLog.
-- Keep the name GiftCard free in DataLayer.DataClasses: GiftCards.cs imports DataClasses and
-- Selnotec.Card, where the class GiftCard lives.
------------------------------------------------------------------------------------------

CREATE TABLE GiftCard (
    CardID         nvarchar(30) NOT NULL PRIMARY KEY,
    CardPass       varchar(64)  NOT NULL,                -- PassWord.EncryptPW(CardID, password)
    Batch          nvarchar(20) NOT NULL DEFAULT '',     -- the batch the card was made in
    CardType       int          NOT NULL DEFAULT 0,      -- GiftCards.CardInfo.CardTypeValue (0, 1, 2)
    Balance        money        NOT NULL DEFAULT 0,
    EndTime        datetime     NOT NULL,                -- usable until then
    MinSum         money        NOT NULL DEFAULT 0,      -- an order must reach this sum to use the card
    UserID         int          NOT NULL DEFAULT 0,      -- Users.UserID of its owner; 0: none
    AllowTrans     bit          NOT NULL DEFAULT 1,      -- may also pay the delivery fee
    AllowSpecial   bit          NOT NULL DEFAULT 1,      -- may pay for orders with special-offer goods
    AllowLimit     bit          NOT NULL DEFAULT 1,      -- may pay for orders with limited-purchase goods
    NeedCommission bit          NOT NULL DEFAULT 0,      -- orders paid with it still pay the service fee
    AddTime        datetime     NOT NULL DEFAULT getdate()
)
GO

CREATE INDEX IX_GiftCard_Batch ON GiftCard (Batch, UserID)
GO

-- Product cards: a card whose number starts with CardPrefix pays only for these products: a SKU
-- (Clothes.ClothesCode) starting with ProductCode, or a product of category PCID (or below it,
-- as w_CateSelect lists). A card that matches no prefix pays for any product.
CREATE TABLE GiftCardScope (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CardPrefix  nvarchar(30) NOT NULL,
    ProductCode nvarchar(20) NULL,
    PCID        int          NULL                        -- w_ProductCategorys.PCID
)
GO

-- Every payment with a card and every return to it.
CREATE TABLE GiftCardLog (
    ID       int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CardID   nvarchar(30)  NOT NULL,                     -- GiftCard.CardID
    UserID   int           NOT NULL DEFAULT 0,
    FormCode bigint        NOT NULL DEFAULT 0,           -- OrderForm.FormCode paid or refunded
    LogType  int           NOT NULL,                     -- 0 paid with the card, 1 returned to it
    MoneySum money         NOT NULL,
    Balance  money         NOT NULL,                     -- the card's balance afterwards
    Remark   nvarchar(200) NULL,
    AddTime  datetime      NOT NULL DEFAULT getdate()
)
GO

CREATE INDEX IX_GiftCardLog_CardID ON GiftCardLog (CardID, FormCode)
GO

-- The partner site (union) that a card came from (GiftCards.Select_WebCard_WebSource).
CREATE TABLE UnionCardSource (
    ID     int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CardID nvarchar(30) NOT NULL,
    Source nvarchar(50) NOT NULL
)
GO

------------------------------------------------------------------------------------------
-- Orders, delivery, payment, VIP orders, partners and affiliates: src/Shopping/OrderForm1.cs,
-- src/Shopping/Payments.cs, src/Shopping/Transfer.cs, src/Shopping/UnionUser.cs,
-- src/Shopping/WebSourceCookie.cs, src/Activities/VipOrder.cs
------------------------------------------------------------------------------------------

-- Order history: orders moved out of OrderForm, same columns.
CREATE TABLE OrderForm1 (
    FormCode              bigint        NOT NULL PRIMARY KEY,
    UserID                int           NOT NULL,
    UserName              nvarchar(50)  NULL,
    UserTrueName          nvarchar(50)  NULL,
    Email                 nvarchar(100) NULL,
    Price                 money         NOT NULL DEFAULT 0,
    TransferPrice         money         NOT NULL DEFAULT 0,
    AdditionalPrice       money         NOT NULL DEFAULT 0,
    PaidPrice             money         NOT NULL DEFAULT 0,
    PaymentTypeID         varchar(10)   NULL,
    HouseCode             varchar(10)   NULL,
    Status                int           NOT NULL DEFAULT 0,
    PostTime              datetime      NULL,
    WebSourceUserName     nvarchar(50)  NULL,
    WebSourceSon_UserName nvarchar(50)  NULL
)
GO

-- Payment methods ('07' is not offered to customers).
CREATE TABLE Payments (
    PaymentTypeID varchar(10)  NOT NULL PRIMARY KEY,
    PaymentName   nvarchar(50) NOT NULL
)
GO

-- Couriers; IsOwn 1: the shop's own delivery (Area.ExpressCompanyID points here).
CREATE TABLE ExpressCompany (
    ExpressCompanyID int          NOT NULL PRIMARY KEY,
    CompanyName      nvarchar(50) NOT NULL,
    IsOwn            int          NOT NULL DEFAULT 0
)
GO

-- Partner sites whose visitors arrive with their source (UnionUser.GetCooperateUserInfo).
CREATE TABLE w_Cooperate_User (
    ID            int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Source        nvarchar(50) NOT NULL UNIQUE,
    CooperateName nvarchar(50) NOT NULL
)
GO

-- Affiliates (OrderForm.WebSourceUserName) whose orders are reported to the union admin's
-- order observer; Isoff 1 turns the report off.
CREATE TABLE Source_Feedback (
    ID     int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Source nvarchar(50)  NOT NULL,
    Url    nvarchar(200) NULL,
    Isoff  int           NOT NULL DEFAULT 0
)
GO

-- Orders placed in the VIP area, and the products sold there.
CREATE TABLE w_Vip_Order (
    OrderCode bigint   NOT NULL PRIMARY KEY,           -- OrderForm.FormCode
    IsPoint   bit      NOT NULL DEFAULT 0,             -- 1: paid with points
    Userid    int      NOT NULL,
    AddTime   datetime NOT NULL
)
GO

CREATE TABLE w_Vip_Product (
    ProductCode nvarchar(15) NOT NULL PRIMARY KEY        -- Product.ProductCode
)
GO

------------------------------------------------------------------------------------------
-- Categories: src/ProductCategory/w_ProductCategory.cs, src/ProductCategory/w_ProductsAndCategorys.cs
-- (src/MultipageClass.cs asks IsPcidLast). The tree, its closure, the products' categories and the
-- properties with their values are in "Products and categories" above; the link of a category
-- is its list page /CategoryList-PCID-1--1/ProCate.html (MultiClass.GetCategoryUrl).
------------------------------------------------------------------------------------------

-- Sort value of a category among its siblings (smaller first).
CREATE TABLE w_categorysort (
    PCID      int NOT NULL PRIMARY KEY,                -- w_ProductCategorys.PCID
    SortValue int NOT NULL DEFAULT 0
)
GO

-- Categories whose list shows styles instead of single products.
CREATE TABLE w_SpecialCategory_ForStyle (
    PCID int NOT NULL PRIMARY KEY                       -- w_ProductCategorys.PCID
)
GO

-- Styles of a category, with the product that stands for the style; a product stays in the
-- categories and styles where it is the default product (w_ProductCategory.RemoveCategory).
CREATE TABLE w_ProductStyles (
    StyleID        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    StyleName      nvarchar(50) NULL,
    PCID           int          NOT NULL,               -- w_ProductCategorys.PCID
    DefaultProduct nvarchar(15) NULL                    -- Product.ProductCode
)
GO

CREATE TABLE w_ProductsAndStyles (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    StyleID     int          NOT NULL,                  -- w_ProductStyles.StyleID
    ProductCode nvarchar(15) NOT NULL
)
GO

-- Children of a category (0: the top level) with their sort value, in sort order.
CREATE PROCEDURE w_ProductCategorysWithSort
    @parentID int
AS
BEGIN
    SET NOCOUNT ON
    SELECT a.*, isnull(b.SortValue, 0) AS SortValue
      FROM w_ProductCategorys a
      LEFT JOIN w_categorysort b ON b.PCID = a.PCID
     WHERE a.ParentID = @parentID
     ORDER BY isnull(b.SortValue, 0), a.PCID
END
GO

-- The alias (ProCate) of a category; '' when it has none or is unknown.
CREATE PROCEDURE w_Category_GetProCateByPCID
    @PCID int
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @ProCate nvarchar(50)
    SELECT @ProCate = ProCate FROM w_ProductCategorys WHERE PCID = @PCID
    SELECT isnull(@ProCate, '') AS ProCate
END
GO

-- Names of property values, in the order of the comma list of CPVIDs, joined by ','; ids that
-- are not numbers or not known are left out.
CREATE PROCEDURE w_Category_GetNamesByCPVIDs
    @CateIDList nvarchar(300)
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @list nvarchar(310), @item nvarchar(300), @pos int, @name nvarchar(50), @names nvarchar(2000)
    SET @list = isnull(@CateIDList, '') + ','
    SET @names = ''
    WHILE charindex(',', @list) > 0
    BEGIN
        SET @pos = charindex(',', @list)
        SET @item = ltrim(rtrim(left(@list, @pos - 1)))
        SET @list = substring(@list, @pos + 1, 310)
        SET @name = NULL
        IF @item <> '' AND @item NOT LIKE '%[^0-9]%' AND len(@item) < 10
            SELECT @name = CPVname FROM w_CateProValue WHERE CPVID = cast(@item AS int)
        IF @name IS NOT NULL
            SET @names = @names + CASE WHEN @names = '' THEN '' ELSE ',' END + @name
    END
    SELECT @names AS CateNames
END
GO

-- Categories (PCIDs) whose properties the listed values (comma list of CPVIDs) belong to, each
-- once, in the order of the list, joined by ','.
CREATE PROCEDURE w_Category_GetPCIDsByCPVIDs
    @CateIDList nvarchar(300)
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @list nvarchar(310), @item nvarchar(300), @pos int, @pcid int, @pcids nvarchar(2000)
    SET @list = isnull(@CateIDList, '') + ','
    SET @pcids = ''
    WHILE charindex(',', @list) > 0
    BEGIN
        SET @pos = charindex(',', @list)
        SET @item = ltrim(rtrim(left(@list, @pos - 1)))
        SET @list = substring(@list, @pos + 1, 310)
        SET @pcid = NULL
        IF @item <> '' AND @item NOT LIKE '%[^0-9]%' AND len(@item) < 10
            SELECT @pcid = p.PCID FROM w_CateProValue v INNER JOIN w_CategoryProperty p ON p.CPID = v.CPID
             WHERE v.CPVID = cast(@item AS int)
        IF @pcid IS NOT NULL AND charindex(',' + cast(@pcid AS nvarchar(10)) + ',', ',' + @pcids + ',') = 0
            SET @pcids = @pcids + CASE WHEN @pcids = '' THEN '' ELSE ',' END + cast(@pcid AS nvarchar(10))
    END
    SELECT @pcids AS PCIDs
END
GO

-- Names from the top category down to @PCID, joined by '>'; '' for an unknown category.
CREATE PROCEDURE w_Category_GetParentToRoot
    @PCID int
AS
BEGIN
    SET NOCOUNT ON;
    WITH up AS (
        SELECT ParentID, cast(CategoryName AS nvarchar(1000)) AS CatePath, 0 AS Lvl
          FROM w_ProductCategorys WHERE PCID = @PCID
        UNION ALL
        SELECT c.ParentID, cast(c.CategoryName + '>' + up.CatePath AS nvarchar(1000)), up.Lvl + 1
          FROM w_ProductCategorys c INNER JOIN up ON c.PCID = up.ParentID
         WHERE up.Lvl < 20
    )
    SELECT isnull((SELECT TOP 1 CatePath FROM up ORDER BY Lvl DESC), '') AS CatePath
END
GO

-- The same path as HTML: each category above @PCID is a link to its list page, joined by
-- ' &gt; '. @PCID itself is a link too when @HasCateSel is 1 (the list has property values
-- selected, and the link drops them), otherwise plain text.
CREATE PROCEDURE w_Category_GetParentToRoot_WithLink
    @PCID       int,
    @HasCateSel int = 0
AS
BEGIN
    SET NOCOUNT ON;
    WITH up AS (
        SELECT ParentID,
               cast(CASE WHEN @HasCateSel = 1
                         THEN '<a href="/CategoryList-' + cast(PCID AS nvarchar(10)) + '-1--1/' + isnull(ProCate, '') + '.html">' + CategoryName + '</a>'
                         ELSE CategoryName END AS nvarchar(2000)) AS CatePath, 0 AS Lvl
          FROM w_ProductCategorys WHERE PCID = @PCID
        UNION ALL
        SELECT c.ParentID,
               cast('<a href="/CategoryList-' + cast(c.PCID AS nvarchar(10)) + '-1--1/' + isnull(c.ProCate, '') + '.html">' + c.CategoryName + '</a> &gt; ' + up.CatePath AS nvarchar(2000)),
               up.Lvl + 1
          FROM w_ProductCategorys c INNER JOIN up ON c.PCID = up.ParentID
         WHERE up.Lvl < 20
    )
    SELECT isnull((SELECT TOP 1 CatePath FROM up ORDER BY Lvl DESC), '') AS CatePath
END
GO

-- The path as rows, from the top category down to @PCID: PCID, CategoryName, ParentID, ProCate,
-- Url (its list page); no rows for an unknown category.
CREATE PROCEDURE w_Category_GetParentToRoot_WithLink_v4
    @PCID int
AS
BEGIN
    SET NOCOUNT ON;
    WITH up AS (
        SELECT PCID, CategoryName, ParentID, ProCate, 0 AS Lvl
          FROM w_ProductCategorys WHERE PCID = @PCID
        UNION ALL
        SELECT c.PCID, c.CategoryName, c.ParentID, c.ProCate, up.Lvl + 1
          FROM w_ProductCategorys c INNER JOIN up ON c.PCID = up.ParentID
         WHERE up.Lvl < 20
    )
    SELECT PCID, CategoryName, ParentID, ProCate,
           '/CategoryList-' + cast(PCID AS nvarchar(10)) + '-1--1/' + isnull(ProCate, '') + '.html' AS Url
      FROM up
     ORDER BY Lvl DESC
END
GO

-- Products of the category tree under @RootCategory (0: all products), with IsMark 1 for those
-- that are in the category @DirCategory itself; marked first.
CREATE PROCEDURE GetProductsByDirCategory
    @RootCategory int,
    @DirCategory  int
AS
BEGIN
    SET NOCOUNT ON
    SELECT p.ProductCode, p.ProductName, p.Price, p.IsOff,
           CASE WHEN EXISTS (SELECT 1 FROM w_ProductsAndCategorys d WHERE d.ProductCode = p.ProductCode AND d.PCID = @DirCategory)
                THEN 1 ELSE 0 END AS IsMark
      FROM Product p
     WHERE @RootCategory = 0
        OR EXISTS (SELECT 1 FROM w_ProductsAndCategorys pc WHERE pc.ProductCode = p.ProductCode
                      AND (pc.PCID = @RootCategory OR pc.PCID IN (SELECT w_P_PCID FROM w_CateSelect WHERE PCID = @RootCategory)))
     ORDER BY IsMark DESC, p.ProductCode
END
GO

-- Puts the products of the comma list @AddCategoryStr into category @DirCode (those not in it
-- yet; unknown product codes are left out) and takes those of @DelCategoryStr out of it.
CREATE PROCEDURE UpdateCategory
    @DirCode        int,
    @AddCategoryStr nvarchar(2000),
    @DelCategoryStr nvarchar(2000)
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @add nvarchar(2002), @del nvarchar(2002)
    SET @add = ',' + replace(isnull(@AddCategoryStr, ''), ' ', '') + ','
    SET @del = ',' + replace(isnull(@DelCategoryStr, ''), ' ', '') + ','
    DELETE FROM w_ProductsAndCategorys
     WHERE PCID = @DirCode AND charindex(',' + ProductCode + ',', @del) > 0
    INSERT INTO w_ProductsAndCategorys (ProductCode, PCID)
    SELECT p.ProductCode, @DirCode FROM Product p
     WHERE charindex(',' + p.ProductCode + ',', @add) > 0
       AND charindex(',' + p.ProductCode + ',', @del) = 0
       AND NOT EXISTS (SELECT 1 FROM w_ProductsAndCategorys x WHERE x.ProductCode = p.ProductCode AND x.PCID = @DirCode)
END
GO

-- The categories of a product ("ways" to it): PACID, PCID, CategoryName, IsNew and CatePath,
-- the names from the top category down, joined by '>'; by PCID.
CREATE PROCEDURE w_Category_GetCategorysByPID_lxy
    @ProductCode nvarchar(20)
AS
BEGIN
    SET NOCOUNT ON;
    WITH up AS (
        SELECT pc.PACID, c.ParentID, cast(c.CategoryName AS nvarchar(1000)) AS CatePath, 0 AS Lvl
          FROM w_ProductsAndCategorys pc INNER JOIN w_ProductCategorys c ON c.PCID = pc.PCID
         WHERE pc.ProductCode = @ProductCode
        UNION ALL
        SELECT up.PACID, c.ParentID, cast(c.CategoryName + '>' + up.CatePath AS nvarchar(1000)), up.Lvl + 1
          FROM w_ProductCategorys c INNER JOIN up ON c.PCID = up.ParentID
         WHERE up.Lvl < 20
    )
    SELECT pc.PACID, pc.PCID, c.CategoryName, pc.IsNew,
           (SELECT TOP 1 CatePath FROM up WHERE up.PACID = pc.PACID ORDER BY Lvl DESC) AS CatePath
      FROM w_ProductsAndCategorys pc INNER JOIN w_ProductCategorys c ON c.PCID = pc.PCID
     WHERE pc.ProductCode = @ProductCode
     ORDER BY pc.PCID
END
GO

-- @Optype 1 takes the product out of all its categories; 2 sets its categories to the comma
-- list of PCIDs @ProductCategory (links to other categories go, unknown PCIDs are left out).
-- Returns -1 for any other @Optype.
CREATE PROCEDURE w_Product_CategorysOutOrUpdate_lxy
    @Optype          int,
    @ProductCode     nvarchar(100),
    @ProductCategory nvarchar(1000) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @list nvarchar(1002)
    SET @list = ',' + replace(isnull(@ProductCategory, ''), ' ', '') + ','
    IF @Optype = 1
        DELETE FROM w_ProductsAndCategorys WHERE ProductCode = @ProductCode
    ELSE IF @Optype = 2
    BEGIN
        DELETE FROM w_ProductsAndCategorys
         WHERE ProductCode = @ProductCode AND charindex(',' + cast(PCID AS nvarchar(10)) + ',', @list) = 0
        INSERT INTO w_ProductsAndCategorys (ProductCode, PCID)
        SELECT @ProductCode, c.PCID FROM w_ProductCategorys c
         WHERE charindex(',' + cast(c.PCID AS nvarchar(10)) + ',', @list) > 0
           AND NOT EXISTS (SELECT 1 FROM w_ProductsAndCategorys x WHERE x.ProductCode = @ProductCode AND x.PCID = c.PCID)
    END
    ELSE
        RETURN -1
    RETURN 0
END
GO

------------------------------------------------------------------------------------------
-- Activities: src/Activities/SecondKill.cs, src/Activities/ActivitiesComm.cs,
-- src/Shopping/Shopping_MarketCampaign.cs, src/Activities/PointAuction/PointAuctionActivity.cs,
-- src/Activities/Model/ModelActivity.cs, src/Activities/ModelActivity.cs
-- Flash sales (秒杀): the campaigns and their sign-ups live here; the products and the sale
-- itself live in the activity database (SecondActivity.sql), which gets a copy of each sign-up.
-- A campaign result that may become an order (a flash-sale win, a points-auction buy) is a row
-- of w_CampaignAndOrderFormRelation; the points auction's CampaignId is
-- ModelInfo.ActionType.PointAuction (0) unless a page passes its own activity id.
------------------------------------------------------------------------------------------

-- Flash-sale campaigns. Members sign up until EndTime; the products start one by one.
CREATE TABLE w_SecondKill_Campaign (
    CampaignId   int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CampaignName nvarchar(100) NULL,
    StartTime    datetime      NOT NULL,
    EndTime      datetime      NOT NULL
)
GO

-- Sign-ups (报名单) of a flash-sale campaign. Column order matters: SecondKill.SignUp inserts
-- with VALUES(UserId, UserName, CampaignId, SignUpTime, IsSucceed, Pid, SKTime).
CREATE TABLE w_SecondKill_bmd (
    UserId     int          NOT NULL,
    UserName   nvarchar(50) NULL,
    CampaignId int          NOT NULL,                 -- w_SecondKill_Campaign.CampaignId
    SignUpTime datetime     NOT NULL,
    IsSucceed  int          NOT NULL DEFAULT 0,       -- 1: this member got a product
    Pid        int          NULL,                     -- the product got (activity database)
    SKTime     datetime     NULL,                     -- when it was got
    PRIMARY KEY (CampaignId, UserId)
)
GO

-- Signs a member up for a flash-sale campaign. One row, one column, Result:
--   'nocampaign' no such campaign, 'end' the campaign is over, 'repeat' already signed up,
--   'signupok' signed up (SecondKill then copies the row into the activity database).
CREATE PROCEDURE w_SecondKill_SignUp
    @UserId     int,
    @CampaignId int,
    @UserName   varchar(50)
AS
BEGIN
    SET NOCOUNT ON

    DECLARE @end datetime
    SELECT @end = EndTime FROM w_SecondKill_Campaign WHERE CampaignId = @CampaignId

    IF @end IS NULL
    BEGIN
        SELECT 'nocampaign' AS Result
        RETURN 1
    END
    IF getdate() > @end
    BEGIN
        SELECT 'end' AS Result
        RETURN 2
    END
    IF EXISTS (SELECT 1 FROM w_SecondKill_bmd WHERE CampaignId = @CampaignId AND UserId = @UserId)
    BEGIN
        SELECT 'repeat' AS Result
        RETURN 3
    END

    INSERT INTO w_SecondKill_bmd (UserId, UserName, CampaignId, SignUpTime, IsSucceed)
    VALUES (@UserId, isnull(@UserName, ''), @CampaignId, getdate(), 0)

    SELECT 'signupok' AS Result
    RETURN 0
END
GO

-- The campaign's times and state ('nostart', 'start', 'end'); no row for an unknown campaign.
CREATE PROCEDURE w_SecondKill_InitCampaign
    @CampaignId int
AS
BEGIN
    SET NOCOUNT ON

    SELECT StartTime, EndTime,
           CASE WHEN getdate() < StartTime THEN 'nostart'
                WHEN getdate() > EndTime THEN 'end'
                ELSE 'start' END AS CampaignState
      FROM w_SecondKill_Campaign
     WHERE CampaignId = @CampaignId
END
GO

-- Campaign results that may become an order. OperId: the member for a flash sale, the lot
-- (w_PointAuction.PAId) for the points auction. FormCode and PostTime are set when the order
-- is placed (Shopping_MarketCampaign.SetOrderFormTime).
CREATE TABLE w_CampaignAndOrderFormRelation (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CampaignId  int          NOT NULL,
    OperId      int          NOT NULL,
    UserId      int          NOT NULL,
    ClothesCode nvarchar(20) NULL,                    -- Clothes.ClothesCode
    Amount      int          NOT NULL DEFAULT 1,
    IsNormal    bit          NOT NULL DEFAULT 0,      -- 1: ordered at the product's normal price
    ExpireDays  int          NOT NULL DEFAULT 1,      -- the result may be ordered this many days after AddTime
    AddTime     datetime     NOT NULL,
    IsCanel     int          NOT NULL DEFAULT 0,      -- 0 valid, 1 cancelled by the member, 2 by the system
    FormCode    bigint       NULL,                    -- OrderForm.FormCode
    PostTime    datetime     NULL
)
GO

CREATE INDEX IX_w_CampaignAndOrderFormRelation_Oper ON w_CampaignAndOrderFormRelation (OperId, CampaignId)
GO

-- Points auction (限时拍卖): a product put up by the shop. Its pieces are sold in lots
-- (w_PointAuction); SurplusAmount counts the pieces not yet in a lot. Members spend points to
-- cut a lot's price (each point takes PointValue off) down to LowestPrice a piece, or buy it.
CREATE TABLE w_PointAuctionConfig (
    PACId         int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ProductCode   nvarchar(15)  NOT NULL,             -- Product.ProductCode
    ClothesCode   nvarchar(20)  NOT NULL,             -- Clothes.ClothesCode
    OriginalPrice money         NOT NULL,             -- price of one piece when a lot starts
    LowestPrice   money         NOT NULL,             -- lowest price of one piece
    PointValue    money         NOT NULL,             -- price cut by one point
    SurplusAmount int           NOT NULL DEFAULT 0,
    ImageName     nvarchar(100) NULL,
    IsBegin       bit           NOT NULL DEFAULT 0,   -- 1: on sale
    Operator      nvarchar(50)  NULL,
    OperTime      datetime      NULL
)
GO

-- Lots of a points auction: productcount pieces for CurrentPrice together. Userid, SalePrice
-- and SaleTime are set when a member buys the lot.
CREATE TABLE w_PointAuction (
    PAId         int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PACId        int      NOT NULL,                   -- w_PointAuctionConfig.PACId
    CurrentPrice money    NOT NULL,
    productcount int      NOT NULL DEFAULT 1,
    Userid       int      NULL,
    SalePrice    money    NULL,
    SaleTime     datetime NULL
)
GO

-- What members did on a lot: OperType 1 cut the price, 2 bought; InvolvedPoint points spent.
CREATE TABLE w_PointAuctionLog (
    AutoId        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PAId          int      NOT NULL,                  -- w_PointAuction.PAId
    Userid        int      NOT NULL,
    OperTime      datetime NOT NULL,
    InvolvedPoint int      NOT NULL DEFAULT 0,
    OperType      int      NOT NULL
)
GO

CREATE INDEX IX_w_PointAuctionLog_PAId ON w_PointAuctionLog (PAId, Userid)
GO

-- A member's move on lot @paid: @opertype 0 cuts its price by @pointsum points, 1 buys it,
-- which records the result for activity @activeid (valid one day). A move that is done takes
-- @pointsum from the member's UserPoint row. One row, one column, Result:
--   'data is null' no such lot, 'nostart' the auction is not on, 'sold' the lot is bought,
--   'not enough point' the member has fewer than @pointsum points,
--   'lowest' the cut would take the price below the lowest price, 'ok' done.
CREATE PROCEDURE w_PointAuctionOper
    @userid   int,
    @paid     int,
    @pointsum int,
    @opertype int,
    @activeid int
AS
BEGIN
    SET NOCOUNT ON

    DECLARE @pacid int, @begin bit, @buyer int, @price money, @count int, @lowest money, @value money, @clothes nvarchar(20)
    SELECT @pacid = pa.PACId, @begin = pac.IsBegin, @buyer = pa.Userid, @price = pa.CurrentPrice, @count = pa.productcount,
           @lowest = pac.LowestPrice, @value = pac.PointValue, @clothes = pac.ClothesCode
      FROM w_PointAuction AS pa
     INNER JOIN w_PointAuctionConfig AS pac ON pa.PACId = pac.PACId
     WHERE pa.PAId = @paid

    IF @pacid IS NULL
    BEGIN
        SELECT 'data is null' AS Result
        RETURN 1
    END
    IF @begin = 0
    BEGIN
        SELECT 'nostart' AS Result
        RETURN 2
    END
    IF @buyer IS NOT NULL
    BEGIN
        SELECT 'sold' AS Result
        RETURN 3
    END
    IF @pointsum > 0 AND NOT EXISTS (SELECT 1 FROM UserPoint WHERE UserID = @userid AND Points >= @pointsum)
    BEGIN
        SELECT 'not enough point' AS Result
        RETURN 5
    END

    IF @opertype = 0
    BEGIN
        IF @price - @pointsum * @value < @lowest * @count
        BEGIN
            SELECT 'lowest' AS Result
            RETURN 4
        END
        UPDATE w_PointAuction SET CurrentPrice = CurrentPrice - @pointsum * @value WHERE PAId = @paid AND Userid IS NULL
    END
    ELSE
    BEGIN
        UPDATE w_PointAuction SET Userid = @userid, SalePrice = CurrentPrice, SaleTime = getdate() WHERE PAId = @paid AND Userid IS NULL
        IF @@ROWCOUNT = 0
        BEGIN
            SELECT 'sold' AS Result
            RETURN 3
        END
        INSERT INTO w_CampaignAndOrderFormRelation (CampaignId, OperId, UserId, ClothesCode, Amount, IsNormal, ExpireDays, AddTime, IsCanel)
        VALUES (@activeid, @paid, @userid, @clothes, @count, 0, 1, getdate(), 0)
    END

    UPDATE UserPoint SET Points = Points - @pointsum WHERE UserID = @userid
    INSERT INTO w_PointAuctionLog (PAId, Userid, OperTime, InvolvedPoint, OperType)
    VALUES (@paid, @userid, getdate(), @pointsum, @opertype + 1)

    SELECT 'ok' AS Result
    RETURN 0
END
GO

-- The points auction's own moves (PointAuctionActivity.CheapenOper): w_PointAuctionOper for
-- the activity ModelInfo.ActionType.PointAuction (0).
CREATE PROCEDURE w_PointCheapen
    @userid   int,
    @paid     int,
    @pointsum int,
    @opertype int
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @r int
    EXEC @r = w_PointAuctionOper @userid, @paid, @pointsum, @opertype, 0
    RETURN @r
END
GO

-- The buyer of lot @paid gives it up in activity @activeid: the result is cancelled (IsCanel 1)
-- and its pieces go back to the auction's SurplusAmount. One row, one column, Result, unless
-- it was cancelled: 'data is null' no valid bought result, 'order' its order is placed,
-- 'error' it changed meanwhile.
CREATE PROCEDURE w_PointAuctionUserCancelByPaid
    @paid     int,
    @activeid int
AS
BEGIN
    SET NOCOUNT ON

    DECLARE @pacid int, @count int, @form bigint, @post datetime, @id int
    SELECT @id = cr.ID, @pacid = pa.PACId, @count = pa.productcount, @form = cr.FormCode, @post = cr.PostTime
      FROM w_PointAuction AS pa
     INNER JOIN w_CampaignAndOrderFormRelation AS cr ON pa.PAId = cr.OperId AND pa.Userid = cr.UserId
     WHERE pa.PAId = @paid AND cr.CampaignId = @activeid AND cr.IsCanel = 0

    IF @id IS NULL
    BEGIN
        SELECT 'data is null' AS Result
        RETURN 1
    END
    IF @form IS NOT NULL AND @post IS NOT NULL
    BEGIN
        SELECT 'order' AS Result
        RETURN 2
    END

    BEGIN TRAN
    UPDATE w_CampaignAndOrderFormRelation SET IsCanel = 1 WHERE ID = @id AND IsCanel = 0
    IF @@ROWCOUNT = 0
    BEGIN
        ROLLBACK TRAN
        SELECT 'error' AS Result
        RETURN 3
    END
    UPDATE w_PointAuctionConfig SET SurplusAmount = SurplusAmount + @count WHERE PACId = @pacid
    COMMIT TRAN
    RETURN 0
END
GO

-- Model contest (模特大赛): entries and their photos. WMI_State 0 waiting for audit, 1 passed,
-- 2 refused; only passed entries are listed to visitors.
CREATE TABLE w_ModelInfo (
    WMI_Id             int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    WMI_Name           nvarchar(100)  NOT NULL,
    WMI_Sex            int            NOT NULL DEFAULT 0,
    WMI_Age            int            NULL,
    WMI_Mobile         nvarchar(11)   NOT NULL,
    WMI_Email          nvarchar(200)  NULL,
    WMI_Bust           int            NULL,
    WMI_Waist          int            NULL,
    WMI_Hips           int            NULL,
    WMI_Height         int            NULL,
    WMI_Weigh          int            NULL,
    WMI_Backdrop       nvarchar(100)  NULL,           -- native place
    WMI_Experience     nvarchar(1000) NULL,
    WMI_CompeteEnounce nvarchar(1000) NULL,           -- contest declaration
    WMI_Vote           int            NOT NULL DEFAULT 0,
    WMI_State          int            NOT NULL DEFAULT 0,
    WMI_AddTime        datetime       NOT NULL
)
GO

-- Photos of an entry, at most three: WMPI_Type 1 identity photo, 2 image photo. The file name
-- is year_month_day_….jpg; ModelActivity builds its folder from the date.
CREATE TABLE w_ModelPhotoInfo (
    WMPI_Id      int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    WMI_Id       int           NOT NULL,              -- w_ModelInfo.WMI_Id
    WMPI_Type    int           NOT NULL DEFAULT 0,
    WMPI_Photo   nvarchar(500) NOT NULL,
    WMPI_High    int           NOT NULL DEFAULT 0,
    WMPI_Width   int           NOT NULL DEFAULT 0,
    WMPI_AddTime datetime      NOT NULL
)
GO

CREATE INDEX IX_w_ModelPhotoInfo_Model ON w_ModelPhotoInfo (WMI_Id)
GO

-- Saves an entry: @num 0 adds one (refused, @num 0, when the mobile has signed up already),
-- @num > 0 updates that entry. @num returns the entry's WMI_Id.
CREATE PROCEDURE w_InsertModelEnterInfo
    @Name       nvarchar(100),
    @Sex        int,
    @Age        int,
    @Mobile     nvarchar(11),
    @Email      nvarchar(200),
    @Bust       int,
    @Waist      int,
    @Hips       int,
    @Height     int,
    @Weigh      int,
    @Backdrop   nvarchar(100),
    @Experience nvarchar(1000),
    @Enounce    nvarchar(1000),
    @num        int OUTPUT
AS
BEGIN
    SET NOCOUNT ON

    IF isnull(@num, 0) > 0
    BEGIN
        UPDATE w_ModelInfo
           SET WMI_Name = @Name, WMI_Sex = @Sex, WMI_Age = @Age, WMI_Mobile = @Mobile, WMI_Email = @Email,
               WMI_Bust = @Bust, WMI_Waist = @Waist, WMI_Hips = @Hips, WMI_Height = @Height, WMI_Weigh = @Weigh,
               WMI_Backdrop = @Backdrop, WMI_Experience = @Experience, WMI_CompeteEnounce = @Enounce
         WHERE WMI_Id = @num
        IF @@ROWCOUNT = 0 SET @num = 0
        RETURN 0
    END

    IF EXISTS (SELECT 1 FROM w_ModelInfo WHERE WMI_Mobile = @Mobile)
    BEGIN
        SET @num = 0
        RETURN 1
    END

    INSERT INTO w_ModelInfo (WMI_Name, WMI_Sex, WMI_Age, WMI_Mobile, WMI_Email, WMI_Bust, WMI_Waist, WMI_Hips,
                             WMI_Height, WMI_Weigh, WMI_Backdrop, WMI_Experience, WMI_CompeteEnounce, WMI_Vote, WMI_State, WMI_AddTime)
    VALUES (@Name, @Sex, @Age, @Mobile, @Email, @Bust, @Waist, @Hips,
            @Height, @Weigh, @Backdrop, @Experience, @Enounce, 0, 0, getdate())
    SET @num = SCOPE_IDENTITY()
    RETURN 0
END
GO

-- Saves a photo of entry @ModelId: @num 0 adds one, @num > 0 replaces that photo. @num returns
-- the photo's WMPI_Id, or 0 when the entry does not exist or already has three photos.
CREATE PROCEDURE w_InsertModelPhoto
    @ModelId    int,
    @PhotoType  int,
    @Photo      nvarchar(500),
    @PhotoHigh  int,
    @PhotoWidth int,
    @num        int OUTPUT
AS
BEGIN
    SET NOCOUNT ON

    IF NOT EXISTS (SELECT 1 FROM w_ModelInfo WHERE WMI_Id = @ModelId)
    BEGIN
        SET @num = 0
        RETURN 1
    END

    IF isnull(@num, 0) > 0
    BEGIN
        UPDATE w_ModelPhotoInfo
           SET WMPI_Type = @PhotoType, WMPI_Photo = @Photo, WMPI_High = @PhotoHigh, WMPI_Width = @PhotoWidth
         WHERE WMPI_Id = @num AND WMI_Id = @ModelId
        IF @@ROWCOUNT = 0 SET @num = 0
        RETURN 0
    END

    IF (SELECT count(*) FROM w_ModelPhotoInfo WHERE WMI_Id = @ModelId) >= 3
    BEGIN
        SET @num = 0
        RETURN 2
    END

    INSERT INTO w_ModelPhotoInfo (WMI_Id, WMPI_Type, WMPI_Photo, WMPI_High, WMPI_Width, WMPI_AddTime)
    VALUES (@ModelId, @PhotoType, @Photo, @PhotoHigh, @PhotoWidth, getdate())
    SET @num = SCOPE_IDENTITY()
    RETURN 0
END
GO

-- One page of entries for the audit page, newest first, of every state. @sqlWhere is a
-- condition on w_ModelInfo's columns written by that page (no WHERE; empty for all).
-- @RecordCount returns the number of entries of all pages.
CREATE PROCEDURE w_ModelManageList
    @IndexPage   int = 1,
    @PageSize    int = 20,
    @RecordCount int = 0 OUTPUT,
    @sqlWhere    nvarchar(3000) = ''
AS
BEGIN
    SET NOCOUNT ON

    IF @IndexPage IS NULL OR @IndexPage < 1 SET @IndexPage = 1
    IF @PageSize IS NULL OR @PageSize < 1 SET @PageSize = 20

    DECLARE @where nvarchar(3100), @sql nvarchar(4000)
    SET @where = CASE WHEN ltrim(isnull(@sqlWhere, '')) = '' THEN '' ELSE ' WHERE ' + @sqlWhere END

    SET @sql = N'SELECT @n = count(*) FROM w_ModelInfo' + @where
    EXEC sp_executesql @sql, N'@n int OUTPUT', @n = @RecordCount OUTPUT

    SET @sql = N'WITH cache AS (SELECT ROW_NUMBER() OVER (ORDER BY WMI_Id DESC) AS ROWID, * FROM w_ModelInfo' + @where + N')'
             + N' SELECT * FROM cache WHERE ROWID BETWEEN (@p - 1) * @s + 1 AND @p * @s ORDER BY ROWID'
    EXEC sp_executesql @sql, N'@p int, @s int', @IndexPage, @PageSize
    RETURN 0
END
GO

-- One page of the passed entries of sex @Sex, most votes first (table 1), and their photos of
-- type @PhotoType, 3 meaning every image photo (table 2). @RecordCount returns the number of
-- such entries.
CREATE PROCEDURE w_SelectModelList
    @IndexPage   int = 1,
    @PageSize    int = 20,
    @RecordCount int = 0 OUTPUT,
    @Sex         int,
    @PhotoType   int = 3
AS
BEGIN
    SET NOCOUNT ON

    IF @IndexPage IS NULL OR @IndexPage < 1 SET @IndexPage = 1
    IF @PageSize IS NULL OR @PageSize < 1 SET @PageSize = 20

    SELECT @RecordCount = count(*) FROM w_ModelInfo WHERE WMI_State = 1 AND WMI_Sex = @Sex

    CREATE TABLE #page (ROWID int, WMI_Id int)
    INSERT INTO #page (ROWID, WMI_Id)
    SELECT ROWID, WMI_Id
      FROM (SELECT ROW_NUMBER() OVER (ORDER BY WMI_Vote DESC, WMI_Id) AS ROWID, WMI_Id
              FROM w_ModelInfo
             WHERE WMI_State = 1 AND WMI_Sex = @Sex) AS t
     WHERE ROWID BETWEEN (@IndexPage - 1) * @PageSize + 1 AND @IndexPage * @PageSize

    SELECT pg.ROWID, m.WMI_Id, m.WMI_Name, m.WMI_Age, m.WMI_Height, m.WMI_Backdrop, m.WMI_CompeteEnounce, m.WMI_Vote
      FROM #page AS pg
     INNER JOIN w_ModelInfo AS m ON m.WMI_Id = pg.WMI_Id
     ORDER BY pg.ROWID

    SELECT p.WMI_Id, p.WMPI_Id, p.WMPI_Type, p.WMPI_Photo, p.WMPI_High, p.WMPI_Width
      FROM #page AS pg
     INNER JOIN w_ModelPhotoInfo AS p ON p.WMI_Id = pg.WMI_Id
     WHERE (@PhotoType = 3 AND p.WMPI_Type <> 1) OR p.WMPI_Type = @PhotoType
     ORDER BY pg.ROWID, p.WMPI_Id

    DROP TABLE #page
    RETURN 0
END
GO

------------------------------------------------------------------------------------------
-- Products: listings, photos, reviews, questions, notices: src/Product/ProductList.cs,
-- src/Product/ProductSaleOut.cs, src/ProductSaleOutAssistant.cs, src/Product/Product_UploadFiles.cs,
-- src/Product/Product_UploadImgs.cs, src/Product/EditorCommend.cs, src/Product/StylePeripheral.cs,
-- src/Product/StyleQuestion.cs, src/Product/w_ProductComments.cs (and src/Product/w_Product.cs,
-- src/Product/Product.cs)
------------------------------------------------------------------------------------------

-- Editor's picks: products recommended on a product's page, smaller SortVal first.
CREATE TABLE w_ProductCommend (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ProductCode nvarchar(15)  NOT NULL,               -- the product whose page shows the pick
    CommendCode nvarchar(15)  NOT NULL,               -- Product.ProductCode of the pick
    Note        nvarchar(200) NULL,
    SortVal     int           NOT NULL DEFAULT 0,
    AddTime     datetime      NOT NULL DEFAULT getdate()
)
GO

-- Product notices: NoticeType 0 back in stock (到货提醒), 1 sold out (卖光通知), 2 restocked (补货通知).
CREATE TABLE ProductSaleOut (
    ID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ProductCode nvarchar(15) NOT NULL,                -- Product.ProductCode
    NoticeType  int          NOT NULL DEFAULT 0,
    IsVt        bit          NOT NULL DEFAULT 0,      -- 1: listed on the VT pages too
    AddTime     datetime     NOT NULL DEFAULT getdate()
)
GO

-- Questions about a style, their style, and the replies.
CREATE TABLE N_Question (
    QID     int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Title   nvarchar(100)  NULL,
    Content nvarchar(1000) NULL,
    UserID  int            NOT NULL DEFAULT 0,        -- Users.UserID of who asked
    IsShow  bit            NOT NULL DEFAULT 1,
    ReCount int            NOT NULL DEFAULT 0,        -- number of replies
    AddTime datetime       NOT NULL DEFAULT getdate()
)
GO

CREATE TABLE N_Style_Question (
    ID      int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    QID     int NOT NULL,                             -- N_Question.QID
    StyleID int NOT NULL                              -- N_Style_Infomation.StyleID
)
GO

CREATE TABLE N_Question_Reply (
    ID        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    QID       int            NOT NULL,                -- N_Question.QID
    UserID    int            NOT NULL DEFAULT 0,
    ReContent nvarchar(1000) NOT NULL,
    AddTime   datetime       NOT NULL DEFAULT getdate()
)
GO

-- Shoppers' photos of a style (买家秀); the file lies in the user upload folder of its AddTime date.
CREATE TABLE w_UserUpFile (
    ID       int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UserID   int           NOT NULL DEFAULT 0,
    StyleID  int           NOT NULL,                  -- N_Style_Infomation.StyleID
    Title    nvarchar(100) NULL,
    FileName nvarchar(100) NOT NULL,
    IsShow   bit           NOT NULL DEFAULT 1,
    AddTime  datetime      NOT NULL DEFAULT getdate()
)
GO

-- One page of styles shown and on sale (at least one product not off the shelves), each with
-- its default product (not broken-size first, then the highest SortVal). @PCID > 0 keeps the
-- styles of that category or a category under it (N_Style_Category); @IsDuanMa / @IsClear = 1
-- keep the styles with a broken-size / clearance product, and the default product is one of them.
-- @OrderType: 0 newest first (@Sort = 1: oldest first), 1 price low to high, 2 price high to low,
-- 3 best overall mark first. @RecordCount returns the number of styles of all pages.
-- Columns: RowNo, StyleID, StyleName, ColorCount (products on sale), ProductCode, ProductName,
-- VPrice, Price, SPrice, SalesFlag, IsDuanMa, LatestIsOnTime, PhotoPath (list), MainPath (main),
-- Colligation (average overall mark).
CREATE PROCEDURE w_SearchStyleList_v2
    @PCID        int = 0,
    @PageIndex   int = 1,
    @PageSize    int = 20,
    @RecordCount int = 0 OUTPUT,
    @OrderType   int = 0,
    @Sort        int = 0,
    @IsDuanMa    int = 0,
    @IsClear     int = 0
AS
BEGIN
    SET NOCOUNT ON

    IF @PageIndex IS NULL OR @PageIndex < 1 SET @PageIndex = 1
    IF @PageSize IS NULL OR @PageSize < 1 SET @PageSize = 20
    SET @PCID = isnull(@PCID, 0)
    SET @IsDuanMa = isnull(@IsDuanMa, 0)
    SET @IsClear = isnull(@IsClear, 0)

    SELECT @RecordCount = count(*)
      FROM N_Style_Infomation AS s
     WHERE s.IsOff = 0 AND s.IsShow = 1
       AND (@PCID <= 0 OR EXISTS (SELECT 1 FROM N_Style_Category AS c
                                   WHERE c.StyleID = s.StyleID
                                     AND (c.PCID = @PCID OR c.PCID IN (SELECT w_P_PCID FROM w_CateSelect WHERE PCID = @PCID))))
       AND EXISTS (SELECT 1 FROM N_Style_Product AS sp INNER JOIN Product AS p ON p.ProductCode = sp.ProductCode
                    WHERE sp.StyleID = s.StyleID AND p.IsOff = 0
                      AND (@IsDuanMa <> 1 OR p.IsDuanMa = 1) AND (@IsClear <> 1 OR p.IsClear = 1));

    WITH styles AS (
        SELECT s.StyleID, s.Name AS StyleName,
               (SELECT count(*) FROM N_Style_Product AS sp INNER JOIN Product AS p ON p.ProductCode = sp.ProductCode
                 WHERE sp.StyleID = s.StyleID AND p.IsOff = 0) AS ColorCount,
               (SELECT TOP 1 sp.ProductCode FROM N_Style_Product AS sp INNER JOIN Product AS p ON p.ProductCode = sp.ProductCode
                 WHERE sp.StyleID = s.StyleID AND p.IsOff = 0
                   AND (@IsDuanMa <> 1 OR p.IsDuanMa = 1) AND (@IsClear <> 1 OR p.IsClear = 1)
                 ORDER BY p.IsDuanMa, sp.SortVal DESC, p.ProductCode) AS ProductCode
          FROM N_Style_Infomation AS s
         WHERE s.IsOff = 0 AND s.IsShow = 1
           AND (@PCID <= 0 OR EXISTS (SELECT 1 FROM N_Style_Category AS c
                                       WHERE c.StyleID = s.StyleID
                                         AND (c.PCID = @PCID OR c.PCID IN (SELECT w_P_PCID FROM w_CateSelect WHERE PCID = @PCID))))
    ),
    cache AS (
        SELECT ROW_NUMBER() OVER (ORDER BY
                   CASE WHEN @OrderType = 1 THEN p.Price END,
                   CASE WHEN @OrderType = 2 THEN p.Price END DESC,
                   CASE WHEN @OrderType = 3 THEN isnull(st.Colligation, 0) END DESC,
                   CASE WHEN @Sort = 1 THEN p.LatestIsOnTime END,
                   p.LatestIsOnTime DESC, t.StyleID) AS RowNo,
               t.StyleID, t.StyleName, t.ColorCount, p.ProductCode, p.ProductName, p.VPrice, p.Price,
               isnull(p.SPrice, 0) AS SPrice, p.SalesFlag, p.IsDuanMa, p.LatestIsOnTime,
               (SELECT TOP 1 PhotoPath FROM w_ProductPhotos WHERE ProductCode = p.ProductCode AND PhotoType = 1
                 ORDER BY IsMain DESC, PhotoSort, PhotoID) AS PhotoPath,
               (SELECT TOP 1 PhotoPath FROM w_ProductPhotos WHERE ProductCode = p.ProductCode AND PhotoType = 0
                 ORDER BY IsMain DESC, PhotoSort, PhotoID) AS MainPath,
               isnull(st.Colligation, 0) AS Colligation
          FROM styles AS t
         INNER JOIN Product AS p ON p.ProductCode = t.ProductCode
          LEFT JOIN N_Style_Assess_Statistics AS st ON st.StyleID = t.StyleID
    )
    SELECT RowNo, StyleID, StyleName, ColorCount, ProductCode, ProductName, VPrice, Price, SPrice, SalesFlag,
           IsDuanMa, LatestIsOnTime, PhotoPath, MainPath, Colligation
      FROM cache
     WHERE RowNo BETWEEN (@PageIndex - 1) * @PageSize + 1 AND @PageIndex * @PageSize
     ORDER BY RowNo

    RETURN 0
END
GO

-- The pictures of a product in three result sets: standing/detail (PhotoType 0), list (1),
-- more (2); each main picture first, then by PhotoSort.
-- Columns: PhotoID, ProductCode, PhotoPath, PhotoType, IsMain, PhotoSort, PhotoNote.
CREATE PROCEDURE w_Product_SelectPhotos_V3
    @ProductCode nvarchar(20)
AS
BEGIN
    SET NOCOUNT ON

    SELECT PhotoID, ProductCode, PhotoPath, PhotoType, IsMain, PhotoSort, PhotoNote FROM w_ProductPhotos
     WHERE ProductCode = @ProductCode AND PhotoType = 0 ORDER BY IsMain DESC, PhotoSort, PhotoID
    SELECT PhotoID, ProductCode, PhotoPath, PhotoType, IsMain, PhotoSort, PhotoNote FROM w_ProductPhotos
     WHERE ProductCode = @ProductCode AND PhotoType = 1 ORDER BY IsMain DESC, PhotoSort, PhotoID
    SELECT PhotoID, ProductCode, PhotoPath, PhotoType, IsMain, PhotoSort, PhotoNote FROM w_ProductPhotos
     WHERE ProductCode = @ProductCode AND PhotoType = 2 ORDER BY IsMain DESC, PhotoSort, PhotoID

    RETURN 0
END
GO

-- Puts picture @PhotoID of product @ProductCode at position @PhotoSort among the pictures of its
-- type: the pictures at that position or after move one place on. Returns -1 when the product
-- has no such picture.
CREATE PROCEDURE w_SetProductPhotoSort
    @ProductCode nvarchar(20),
    @PhotoID     int,
    @PhotoSort   int
AS
BEGIN
    SET NOCOUNT ON

    DECLARE @PhotoType int
    SELECT @PhotoType = PhotoType FROM w_ProductPhotos WHERE PhotoID = @PhotoID AND ProductCode = @ProductCode
    IF @PhotoType IS NULL
        RETURN -1

    UPDATE w_ProductPhotos SET PhotoSort = PhotoSort + 1
     WHERE ProductCode = @ProductCode AND PhotoType = @PhotoType AND PhotoID <> @PhotoID AND PhotoSort >= @PhotoSort
    UPDATE w_ProductPhotos SET PhotoSort = @PhotoSort WHERE PhotoID = @PhotoID

    RETURN 0
END
GO

-- Colour pictures (w_Product_Color_Photo) of the products on sale that belong to the design of
-- @ProductCode within the customer suit @SuitCode (SP_SelfDetail.ProductCode is the start of
-- their codes), at most 18, by product code. Columns: Url, ProductID.
CREATE PROCEDURE w_getsuitcolorphoto_V3_1
    @SuitCode    nvarchar(15),
    @ProductCode nvarchar(15)
AS
BEGIN
    SET NOCOUNT ON

    SELECT TOP 18 a.Url, a.ProductID
      FROM w_Product_Color_Photo AS a
     INNER JOIN SP_SelfDetail AS b ON a.ProductID LIKE cast(b.ProductCode AS nvarchar(15)) + '%'
     INNER JOIN Product AS p ON p.ProductCode = a.ProductID AND p.IsOff = 0
     WHERE b.SelfCode = @SuitCode AND substring(@ProductCode, 1, len(b.ProductCode)) = b.ProductCode
     ORDER BY a.ProductID, a.ID

    RETURN 0
END
GO

------------------------------------------------------------------------------------------
-- Partners: co-login and binding, partner sign-up, Ping An, points exchange, SMS cash cards:
-- src/Cooperate/User.cs, src/Cooperate/CooperateUtil.cs, src/Cooperate/TenpayUtil.cs,
-- src/Cooperate/QqFanliUtil.cs, src/Cooperate/HP.cs, src/Cooperate/unitelogin.cs,
-- src/Cooperate/tigerjifen.cs, src/Activities/QQFanLi/fanli.cs, lib/Selnotec.login
-- (UserLogin, UserCenter), lib/Selnotec.www.DatasInfo/Proc/Insert.cs and P_Exchange_Card.cs
-- Points for the exchange are the member's UserPoint.Points (see "Users" above).
------------------------------------------------------------------------------------------

-- Logins (Selnotec.login UserLogin): the login cookie's Security and UserID must match a row.
CREATE TABLE w_LoginUser (
    ID        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Security  varchar(36) NOT NULL,                   -- session number written to the cookie
    UserID    int         NOT NULL,                   -- Users.UserID
    LoginIP   varchar(40) NULL,
    LoginTime datetime    NOT NULL DEFAULT getdate()
)
GO

-- Members that partners may not log in automatically (fanli.CheckUserInblacklist).
CREATE TABLE w_FanLi_BlackList (
    UserID  int      NOT NULL PRIMARY KEY,            -- Users.UserID
    AddTime datetime NOT NULL DEFAULT getdate()
)
GO

-- A partner's user (MarkId, e.g. the Tenpay id or the QQ account) bound to a member; UserID 0
-- until the member is created. CooperateType 1 Tenpay, 2 QQ cashback. Column order matters:
-- Cooperate.User.AddCoUser inserts with VALUES(markId, userid, cooperatetype).
CREATE TABLE w_Cooperate_User_Mark (
    MarkId        varchar(100) NOT NULL,
    UserID        int          NOT NULL DEFAULT 0,
    CooperateType int          NOT NULL
)
GO

-- Members bound to a partner (Websource) by e-mail sign-up (HP) or union login (unitelogin);
-- CooperateUserId is the user's id at the partner; CooperateState 0: bound.
CREATE TABLE w_CooperateVSUser (
    ID              int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UserID          int           NOT NULL,           -- Users.UserID
    Websource       nvarchar(50)  NOT NULL,
    CooperateUserId nvarchar(100) NULL,
    CooperateState  int           NOT NULL DEFAULT 0,
    AddTime         datetime      NOT NULL DEFAULT getdate()
)
GO

-- Level of a member for a time (Proc.Insert.GetVIP/SetVIP, e.g. the QQ cashback level).
CREATE TABLE UserLevelInfo (
    UserID    int           NOT NULL PRIMARY KEY,     -- Users.UserID
    LevelID   int           NOT NULL,
    StartTime datetime      NOT NULL,
    EndTime   datetime      NOT NULL,
    Remark    nvarchar(100) NULL
)
GO

-- Codes that open an activity's page (HP.GetActiveValidCode).
CREATE TABLE w_activevalidcode (
    ID       int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ActiveID varchar(50) NOT NULL,
    Code     varchar(50) NOT NULL,
    IsEnable int         NOT NULL DEFAULT 1
)
GO

-- SMS cash-card activities (HP.SendCardInfo); ActIsEnabled 1: on, between ActStartTime and ActEndTime.
CREATE TABLE w_Activities (
    ActCode      varchar(50)   NOT NULL PRIMARY KEY,
    ActName      nvarchar(100) NULL,
    ActIsEnabled int           NOT NULL DEFAULT 1,
    ActStartTime datetime      NOT NULL,
    ActEndTime   datetime      NOT NULL
)
GO

-- Cash cards of an activity: free while Mobile and UserID are NULL; a sent one holds the mobile,
-- the member, the time of the last SMS (UseTime) and how many were sent. IsUsed 1: spent.
CREATE TABLE w_ActPass (
    PassID       varchar(50) NOT NULL,                -- card number
    ValidateCode varchar(50) NOT NULL,                -- card password
    ActCode      varchar(50) NOT NULL,                -- w_Activities.ActCode
    Mobile       varchar(20) NULL,
    UserID       int         NULL,
    UseTime      datetime    NULL,
    SendCount    int         NULL,
    IsUsed       int         NOT NULL DEFAULT 0
)
GO

-- Items that can be had for points (tigerjifen): a card of the item for Point points while
-- IsEnable 1, IsShow 1, not IsDel, AvailableNum > 0 and StartTime < now < EndTime.
-- The card is mailed through the mail service with MailSource as its key; MailContent's
-- {CardNO}, {Password}, {EndTime} and {Name} are filled in (Proc.P_Exchange_Card.SendCardMail).
CREATE TABLE P_Exchange_Infomation (
    PEIID        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Name         nvarchar(100)  NOT NULL,
    Point        int            NOT NULL,
    Img          nvarchar(200)  NULL,
    IsEnable     int            NOT NULL DEFAULT 1,
    IsShow       int            NOT NULL DEFAULT 1,
    IsDel        int            NULL,
    AvailableNum int            NOT NULL DEFAULT 0,
    StartTime    datetime       NOT NULL,
    EndTime      datetime       NOT NULL,
    MailSubject  nvarchar(200)  NULL,
    MailContent  nvarchar(4000) NULL,
    MailSource   varchar(50)    NULL
)
GO

-- Cards of an item (P_Exchange_Infomation.PEIID); IsUsed 1 once exchanged.
CREATE TABLE P_Exchange_Card (
    PECID     int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PEIID     int          NOT NULL,
    CardNO    varchar(50)  NOT NULL,
    Password  varchar(50)  NOT NULL,
    StartTime datetime     NULL,
    EndTime   datetime     NULL,
    IsUsed    int          NOT NULL DEFAULT 0
)
GO

-- Exchanges: the member, the item, the card got and the points paid.
CREATE TABLE P_Exchange_Detail (
    PEDID   int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UserID  int      NOT NULL,
    PEIID   int      NOT NULL,
    PECID   int      NOT NULL,
    Point   int      NOT NULL,
    AddTime datetime NOT NULL DEFAULT getdate()
)
GO

-- Exchanges item @PEIID for member @Userid: takes the item's points from UserPoint, gives the
-- member a free card of the item and records it. One row: Result 'ok', PEDID, PECID, CardNO;
-- or Result the reason (item over, too few points, no card left) and PEDID 0.
-- Returns 0, or 1 item over, 2 too few points, 3 no card left.
CREATE PROCEDURE P_Exchange_Process
    @Userid int,
    @PEIID  int
AS
BEGIN
    SET NOCOUNT ON

    DECLARE @Point int, @Points int, @PECID int, @PEDID int, @CardNO varchar(50)
    SELECT @Point = Point FROM P_Exchange_Infomation
     WHERE PEIID = @PEIID AND IsEnable = 1 AND AvailableNum > 0 AND isnull(IsDel, 0) = 0
       AND StartTime < getdate() AND EndTime > getdate()
    IF @Point IS NULL
    BEGIN
        SELECT N'兑换已结束' AS Result, 0 AS PEDID
        RETURN 1
    END

    SELECT @Points = Points FROM UserPoint WHERE UserID = @Userid
    IF isnull(@Points, 0) < @Point
    BEGIN
        SELECT N'积分不足' AS Result, 0 AS PEDID
        RETURN 2
    END

    BEGIN TRAN
    SELECT TOP 1 @PECID = PECID, @CardNO = CardNO FROM P_Exchange_Card WHERE PEIID = @PEIID AND IsUsed = 0 ORDER BY PECID
    IF @PECID IS NULL
    BEGIN
        ROLLBACK TRAN
        SELECT N'已兑换完' AS Result, 0 AS PEDID
        RETURN 3
    END
    UPDATE UserPoint SET Points = Points - @Point WHERE UserID = @Userid AND Points >= @Point
    IF @@ROWCOUNT = 0
    BEGIN
        ROLLBACK TRAN
        SELECT N'积分不足' AS Result, 0 AS PEDID
        RETURN 2
    END
    UPDATE P_Exchange_Card SET IsUsed = 1 WHERE PECID = @PECID
    UPDATE P_Exchange_Infomation SET AvailableNum = AvailableNum - 1 WHERE PEIID = @PEIID
    INSERT INTO P_Exchange_Detail (UserID, PEIID, PECID, Point, AddTime) VALUES (@Userid, @PEIID, @PECID, @Point, getdate())
    SET @PEDID = SCOPE_IDENTITY()
    COMMIT TRAN

    SELECT 'ok' AS Result, @PEDID AS PEDID, @PECID AS PECID, @CardNO AS CardNO
    RETURN 0
END
GO

-- One page of member @UserID's exchanges, newest first; @RecordCount returns their number.
-- Columns: ROWID (1-based), PEDID, PEIID, Name, Img, Point, PECID, CardNO, AddTime.
CREATE PROCEDURE w_User_Exchage_List
    @IndexPage   int = 1,
    @PageSize    int = 10,
    @RecordCount int = 0 OUTPUT,
    @UserID      int
AS
BEGIN
    SET NOCOUNT ON

    IF @IndexPage IS NULL OR @IndexPage < 1 SET @IndexPage = 1
    IF @PageSize IS NULL OR @PageSize < 1 SET @PageSize = 10

    SELECT @RecordCount = count(*) FROM P_Exchange_Detail WHERE UserID = @UserID;

    WITH cache AS (
        SELECT ROW_NUMBER() OVER (ORDER BY d.AddTime DESC, d.PEDID DESC) AS ROWID,
               d.PEDID, d.PEIID, i.Name, i.Img, d.Point, d.PECID, c.CardNO, d.AddTime
          FROM P_Exchange_Detail AS d
         INNER JOIN P_Exchange_Infomation AS i ON i.PEIID = d.PEIID
         INNER JOIN P_Exchange_Card AS c ON c.PECID = d.PECID
         WHERE d.UserID = @UserID
    )
    SELECT ROWID, PEDID, PEIID, Name, Img, Point, PECID, CardNO, AddTime
      FROM cache
     WHERE ROWID BETWEEN (@IndexPage - 1) * @PageSize + 1 AND @IndexPage * @PageSize
     ORDER BY ROWID

    RETURN 0
END
GO
