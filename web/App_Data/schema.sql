CREATE TABLE SignTable (ID integer PRIMARY KEY AUTOINCREMENT, username nvarchar(50), timestamp datetime NOT NULL);
CREATE TABLE Link (ID integer PRIMARY KEY AUTOINCREMENT, lat nvarchar(50), lon nvarchar(50), timestamp datetime NOT NULL);
CREATE TABLE LastPosition (ID integer PRIMARY KEY AUTOINCREMENT, lat nvarchar(50), lon nvarchar(50), Text nvarchar(500), timestamp datetime NOT NULL, UserName nvarchar(50), UserImage nvarchar(500), UserID nvarchar(50));
CREATE TABLE Reply (ID integer PRIMARY KEY, UserName nvarchar(50));
