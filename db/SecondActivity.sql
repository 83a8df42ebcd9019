-- Activity database "SecondActivity" (connection string DBCONNSTR_SecondActivity).
-- The click/sign-up campaign of src/Activities/SecondActivity.cs: an activity with a code,
-- a time window and a number of places; users click once each and are recorded in order.
-- Schema only: tests and the example insert their own rows.

CREATE TABLE w_DissertationActivity (
    WDA_ID        int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    WDA_Code      varchar(50)   NOT NULL UNIQUE,        -- the code the pages pass in
    WDA_Name      nvarchar(100) NULL,
    WDA_StartTime datetime      NOT NULL,
    WDA_EndTime   datetime      NOT NULL,
    WDA_Count     int           NOT NULL DEFAULT 0,     -- places: clicks accepted, 0 = no limit
    WDA_Remark    nvarchar(200) NULL,
    WDA_AddTime   datetime      NOT NULL DEFAULT getdate()
)
GO

CREATE TABLE w_DissertationUser (
    WDU_ID         int IDENTITY(1,1) NOT NULL PRIMARY KEY,  -- click order
    WDU_WDA_ID     int          NOT NULL,                   -- w_DissertationActivity.WDA_ID
    WDU_UserID     int          NOT NULL DEFAULT 0,
    WDU_UserMobile varchar(50)  NULL,
    WDU_UserName   varchar(50)  NULL,
    WDU_ClickTime  datetime     NOT NULL DEFAULT getdate(),
    WDU_Remark     varchar(50)  NULL
)
GO

CREATE INDEX IX_w_DissertationUser_Activity ON w_DissertationUser (WDU_WDA_ID, WDU_ID)
GO

-- Records one user's click on the activity with code @ActivityCode and returns one row with
-- one column, Result:
--   'noactivity'  no activity has this code            (return value 1)
--   'nostart'     the activity has not started yet     (2)
--   'finished'    the activity is over                 (3)
--   'repeat'      this user already clicked: same user id (when > 0) or same mobile (4)
--   'full'        all WDA_Count places are taken       (5)
--   '<n>'         recorded; n is the user's place, 1 for the first click (0)
CREATE PROCEDURE w_seconduserinsert2
    @userid       int,
    @usermobile   varchar(50),
    @ActivityCode varchar(50),
    @username     varchar(50),
    @Remark       varchar(50)
AS
BEGIN
    SET NOCOUNT ON

    DECLARE @id int, @start datetime, @end datetime, @places int, @clicks int, @now datetime
    SET @now = getdate()

    SELECT @id = WDA_ID, @start = WDA_StartTime, @end = WDA_EndTime, @places = WDA_Count
      FROM w_DissertationActivity
     WHERE WDA_Code = @ActivityCode

    IF @id IS NULL
    BEGIN
        SELECT 'noactivity' AS Result
        RETURN 1
    END
    IF @now < @start
    BEGIN
        SELECT 'nostart' AS Result
        RETURN 2
    END
    IF @now > @end
    BEGIN
        SELECT 'finished' AS Result
        RETURN 3
    END

    IF EXISTS (SELECT 1 FROM w_DissertationUser
                WHERE WDU_WDA_ID = @id
                  AND ((isnull(@userid, 0) > 0 AND WDU_UserID = @userid)
                       OR (isnull(@usermobile, '') <> '' AND WDU_UserMobile = @usermobile)))
    BEGIN
        SELECT 'repeat' AS Result
        RETURN 4
    END

    SELECT @clicks = count(*) FROM w_DissertationUser WHERE WDU_WDA_ID = @id
    IF @places > 0 AND @clicks >= @places
    BEGIN
        SELECT 'full' AS Result
        RETURN 5
    END

    INSERT INTO w_DissertationUser (WDU_WDA_ID, WDU_UserID, WDU_UserMobile, WDU_UserName, WDU_ClickTime, WDU_Remark)
    VALUES (@id, isnull(@userid, 0), @usermobile, @username, @now, @Remark)

    SELECT cast(@clicks + 1 AS varchar(10)) AS Result
    RETURN 0
END
GO

------------------------------------------------------------------------------------------
-- Flash sales (秒杀): src/Activities/SecondKill.cs
-- The products of a flash-sale campaign and the sale itself. w_SecondKill_bmd is the copy of
-- the sign-ups of the main database (SecondKill.SignUp writes both); a member may take one
-- product of a campaign once its StartTime has come, while pieces are left.
------------------------------------------------------------------------------------------

-- Column order matters: SecondKill.SignUp inserts with
-- VALUES(UserId, UserName, CampaignId, SignUpTime, IsSucceed, Pid, SKTime).
CREATE TABLE w_SecondKill_bmd (
    UserId     int          NOT NULL,
    UserName   nvarchar(50) NULL,
    CampaignId int          NOT NULL,
    SignUpTime datetime     NOT NULL,
    IsSucceed  int          NOT NULL DEFAULT 0,       -- 1: this member got a product
    Pid        int          NULL,                     -- w_SecondKill_Product.PID
    SKTime     datetime     NULL,
    PRIMARY KEY (CampaignId, UserId)
)
GO

-- Products of a campaign, sold in the order of Xuhao, each from its StartTime.
CREATE TABLE w_SecondKill_Product (
    PID             int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CampaignId      int           NOT NULL,
    Xuhao           int           NOT NULL DEFAULT 0, -- place in the campaign
    ProductCode     nvarchar(20)  NOT NULL,           -- the SKU ordered (Clothes.ClothesCode)
    ProductDescribe nvarchar(200) NULL,               -- '|' separates lines
    StartTime       datetime      NOT NULL,
    Amount          int           NOT NULL DEFAULT 1, -- pieces on sale
    SaleAmount      int           NOT NULL DEFAULT 0  -- pieces taken
)
GO

-- The campaign's current product: the first (by Xuhao) with pieces left, or the last one when
-- all are taken; no row when the campaign has no products. ProductState: 'nostart' before its
-- StartTime, 'start' on sale, 'over' all taken. now is the database's time.
CREATE PROCEDURE w_SecondKill_GetProduct
    @CampaignId int
AS
BEGIN
    SET NOCOUNT ON

    SELECT TOP 1 PID, StartTime, getdate() AS now, ProductDescribe, Xuhao,
           CASE WHEN SaleAmount >= Amount THEN 'over'
                WHEN getdate() < StartTime THEN 'nostart'
                ELSE 'start' END AS ProductState
      FROM w_SecondKill_Product
     WHERE CampaignId = @CampaignId
     ORDER BY CASE WHEN SaleAmount < Amount THEN 0 ELSE 1 END,
              CASE WHEN SaleAmount < Amount THEN Xuhao ELSE -Xuhao END
END
GO

-- Member @UserId takes a piece of product @Pid of campaign @CampaignId. One row, Result:
--   'noproduct' no such product in the campaign, 'nosignup' the member has not signed up,
--   'nostart' before the product's StartTime, 'repeat' the member got a product already,
--   'over' no pieces left, 'ok' taken (with productcode, the SKU to order).
CREATE PROCEDURE w_SecondKill_DoSKill
    @UserId     int,
    @CampaignId int,
    @Pid        int
AS
BEGIN
    SET NOCOUNT ON

    DECLARE @start datetime, @code nvarchar(20), @succeed int
    SELECT @start = StartTime, @code = ProductCode FROM w_SecondKill_Product WHERE PID = @Pid AND CampaignId = @CampaignId
    IF @code IS NULL
    BEGIN
        SELECT 'noproduct' AS Result
        RETURN 1
    END

    SELECT @succeed = IsSucceed FROM w_SecondKill_bmd WHERE CampaignId = @CampaignId AND UserId = @UserId
    IF @succeed IS NULL
    BEGIN
        SELECT 'nosignup' AS Result
        RETURN 2
    END
    IF getdate() < @start
    BEGIN
        SELECT 'nostart' AS Result
        RETURN 3
    END
    IF @succeed = 1
    BEGIN
        SELECT 'repeat' AS Result
        RETURN 4
    END

    BEGIN TRAN
    UPDATE w_SecondKill_Product SET SaleAmount = SaleAmount + 1 WHERE PID = @Pid AND SaleAmount < Amount
    IF @@ROWCOUNT = 0
    BEGIN
        ROLLBACK TRAN
        SELECT 'over' AS Result
        RETURN 5
    END
    UPDATE w_SecondKill_bmd SET IsSucceed = 1, Pid = @Pid, SKTime = getdate()
     WHERE CampaignId = @CampaignId AND UserId = @UserId AND IsSucceed = 0
    IF @@ROWCOUNT = 0
    BEGIN
        ROLLBACK TRAN
        SELECT 'repeat' AS Result
        RETURN 4
    END
    COMMIT TRAN

    SELECT 'ok' AS Result, @code AS productcode
    RETURN 0
END
GO
