-- The RSSSettings database: the tables that DbClient uses, in database Dimension (the default
-- Database Name). NumValue is read as long; ParamName (per user: User_Name + ParamName) is the
-- key, so inserting a present key fails.
CREATE DATABASE IF NOT EXISTS Dimension;
USE Dimension;

CREATE TABLE IF NOT EXISTS Configuration (
    Id INT PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS GG_User_Codes (
    User_Name VARCHAR(100) PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Global_Settings (
    ParamName VARCHAR(100) PRIMARY KEY,
    StringValue VARCHAR(512),
    NumValue BIGINT
);

CREATE TABLE IF NOT EXISTS GG_User_Params (
    User_Name VARCHAR(100),
    ParamName VARCHAR(100),
    StringValue VARCHAR(512),
    NumValue BIGINT,
    PRIMARY KEY (User_Name, ParamName)
);
