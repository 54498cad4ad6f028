-- The results database (Results.mdb) as the reports read it: only the tables and columns they query.
CREATE TABLE Summary (TestCaseID INTEGER, Status TEXT, Description TEXT);
CREATE TABLE SummaryResults (TestCaseID INTEGER, ResultName TEXT, ResultValue TEXT);
CREATE TABLE MasterInformation (TestCaseID INTEGER, TableName TEXT, RowIndex INTEGER);
CREATE TABLE ResultMessage (ID INTEGER, Message TEXT);
CREATE TABLE ErrorMessage (ID INTEGER, Message TEXT);
