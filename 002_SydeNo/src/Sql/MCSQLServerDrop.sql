USE [master]
GO
DROP DATABASE [MCODevelopment]
GO