-- QuateVio schema for SQLite: the tables and keys ApplicationDbContext expects (created at start when missing)
CREATE TABLE ApplicationUsers (
    Id nvarchar(128) NOT NULL PRIMARY KEY
);
CREATE TABLE Brands (
    BrandId nvarchar(128) NOT NULL PRIMARY KEY,
    BrandName nvarchar(25) NOT NULL,
    ImageFileContent nvarchar,
    NewBrandIndicator bit NOT NULL
);
CREATE TABLE Categories (
    CategoryId nvarchar(128) NOT NULL PRIMARY KEY,
    CategoryName nvarchar(25) NOT NULL,
    ImageFileContent nvarchar,
    NewCategoryIndicator bit NOT NULL
);
CREATE TABLE Units (
    UnitId INTEGER PRIMARY KEY AUTOINCREMENT,
    UnitName nvarchar NOT NULL,
    Description nvarchar NOT NULL
);
CREATE TABLE Products (
    ProductId nvarchar(128) NOT NULL PRIMARY KEY,
    ProductName nvarchar NOT NULL,
    ProductDescription nvarchar NOT NULL,
    ImageFileContent nvarchar,
    UnitId int NOT NULL REFERENCES Units (UnitId) ON DELETE CASCADE,
    BrandId nvarchar(128) NOT NULL REFERENCES Brands (BrandId) ON DELETE CASCADE,
    NewProductIndicator bit NOT NULL
);
CREATE TABLE CategoryProducts (
    Category_CategoryId nvarchar(128) NOT NULL REFERENCES Categories (CategoryId) ON DELETE CASCADE,
    Product_ProductId nvarchar(128) NOT NULL REFERENCES Products (ProductId) ON DELETE CASCADE,
    PRIMARY KEY (Category_CategoryId, Product_ProductId)
);
CREATE TABLE ProductImages (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    ImageName nvarchar,
    ImageFileContent nvarchar,
    ProductId nvarchar(128) REFERENCES Products (ProductId)
);
CREATE TABLE ProductVariations (
    ProductVariationId INTEGER PRIMARY KEY AUTOINCREMENT,
    ProductVariationName nvarchar NOT NULL,
    ProductVariationValue nvarchar NOT NULL,
    RetailPrice real NOT NULL,
    WholeSalePrice real NOT NULL,
    Quantity int NOT NULL,
    IsInStock bit NOT NULL,
    ProductId nvarchar(128) REFERENCES Products (ProductId)
);
CREATE TABLE Carts (
    CartId nvarchar(128) NOT NULL PRIMARY KEY,
    UserId nvarchar,
    SessionId nvarchar,
    Token nvarchar
);
CREATE TABLE CartItems (
    CartItemId INTEGER PRIMARY KEY AUTOINCREMENT,
    Quantity int NOT NULL,
    CartId nvarchar(128) REFERENCES Carts (CartId),
    ProductId nvarchar(128) REFERENCES Products (ProductId),
    UnitId int NOT NULL REFERENCES Units (UnitId) ON DELETE CASCADE,
    ProductVariationId int NOT NULL REFERENCES ProductVariations (ProductVariationId) ON DELETE CASCADE
);
CREATE TABLE Orders (
    OrderId nvarchar(128) NOT NULL PRIMARY KEY,
    UserId nvarchar(128) NOT NULL REFERENCES ApplicationUsers (Id) ON DELETE CASCADE,
    OrderDate datetime,
    ShippedDate datetime,
    OutForDeliveryDate datetime,
    DeliveredDate datetime,
    TotalOrderPrice decimal(18, 2) NOT NULL,
    Name nvarchar(128),
    MobileNumber nvarchar,
    Address nvarchar,
    Pincode nvarchar,
    City nvarchar(128),
    State nvarchar(128),
    Landmark nvarchar,
    Locality nvarchar,
    AlternateMobileNumber nvarchar,
    status nvarchar
);
CREATE TABLE OrderDetails (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    ProductId nvarchar(128) NOT NULL REFERENCES Products (ProductId) ON DELETE CASCADE,
    OrderId nvarchar(128) NOT NULL REFERENCES Orders (OrderId) ON DELETE CASCADE,
    BuyingPrice real NOT NULL,
    BuyingQuantity int NOT NULL,
    ImageFileContent nvarchar,
    ProductVariation nvarchar
);
CREATE TABLE UserAddresses (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    UserId nvarchar(128) NOT NULL REFERENCES ApplicationUsers (Id) ON DELETE CASCADE,
    Name nvarchar(128) NOT NULL,
    MobileNumber nvarchar NOT NULL,
    Address nvarchar NOT NULL,
    Pincode nvarchar NOT NULL,
    City nvarchar(128) NOT NULL,
    State nvarchar(128) NOT NULL,
    Landmark nvarchar,
    Locality nvarchar,
    AlternateMobileNumber nvarchar
);
