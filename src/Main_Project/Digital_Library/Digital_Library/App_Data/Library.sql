CREATE TABLE Users (Id INTEGER PRIMARY KEY, Name nvarchar(50), Email nvarchar(50), Password nvarchar(50), Address nvarchar(100), Role nvarchar(10));
CREATE TABLE Books (Id INTEGER PRIMARY KEY, BName nvarchar(100), BWriter nvarchar(100), CategoryName nvarchar(50));
CREATE TABLE Categories (CategoryName nvarchar(50) PRIMARY KEY);
INSERT INTO Users VALUES (1, 'admin', 'admin@library.local', 'admin', 'Library', 'Admin');
