-- SQLite schema of PrivaRen's local store (BRITELINLocal.db): the 17 CREATE TABLE statements
-- that 008_Model's PrivaRenHandler.prepareSqLiteDB runs, as they stand there.
-- EF6 cannot create a schema on SQLite; create the file with: sqlite3 BRITELINLocal.db < BRITELINLocal.sql

CREATE TABLE 'Limit'(LimitId INTEGER not null,Key text,Value text,PRIMARY KEY(LimitId));

CREATE TABLE 'Setting'(SettingId INTEGER not null, Key Text,Value text,BinaryContent BLOB,PRIMARY KEY(SettingId));

CREATE TABLE 'Inspector'(InspectorId INTEGER not null, Name Text, IsDefault integer not null,PRIMARY KEY(InspectorId));

CREATE TABLE 'BRITELINUser'( BRITELINUserId INTEGER not null, Type integer not null,Email text,EmailLogin text,EmailPassword text,EmailHost text,EmailPort integer not null,Login text,Password text,EnableSsl integer not null,PRIMARY KEY(BRITELINUserId));

CREATE TABLE 'MailLog'(MailLogId INTEGER not null, Date text not null, PersonId integer not null,Value text, PRIMARY KEY(MailLogId));

CREATE TABLE 'BRITELINLog'(BRITELINLogId INTEGER not null, CallerId integer not null,Type integer not null,LogDate text not null, Key text,Value text, PRIMARY KEY(BRITELINLogId));

CREATE TABLE 'AdditionalValue'(AdditionalValueId INTEGER not null, Type integer not null,Key text, Value text,PRIMARY KEY(AdditionalValueId));

CREATE TABLE 'Template'(TemplateId INTEGER not null,Type integer not null, Selector integer not null,Name text, Description text, PRIMARY KEY(TemplateId));

CREATE TABLE 'TemplateValue'(TemplateValueId INTEGER not null,TemplateId integer not null,Key text,Value text,SubValue text,Description text,SubType integer not null, PRIMARY KEY(TemplateValueId), CONSTRAINT 'FK_TemplateValues_Templates_TemplateId' foreign key(TemplateId) references Template(TemplateId) on delete cascade);

CREATE TABLE 'Person'( PersonId INTEGER not null, Name text,Email text,Surrname text, PhoneNumber text, PRIMARY KEY(PersonId));

CREATE TABLE 'Tree'( TreeId INTEGER not null,Type INTEGER not null,CustomerId INTEGER not null, ParentId integer, State integer not null,[Index] integer not null, ShortName text, Name text, AddDate text not null, PersonId INTEGER, Customer_TreeId INTEGER, Parent_TreeId INTEGER,Tree_TreeId INTEGER,PRIMARY KEY(TreeId), CONSTRAINT 'FK_dbo.Trees_dbo.Trees_Tree_TreeId' FOREIGN KEY(Tree_TreeId) REFERENCES  Tree(TreeId),CONSTRAINT 'FK_dbo.Trees_dbo.Trees_Customer_TreeId' FOREIGN KEY(Customer_TreeId) REFERENCES Tree(TreeId), CONSTRAINT 'FK_dbo.Trees_dbo.People_PersonId' FOREIGN KEY(PersonId) REFERENCES Person(PersonId));

CREATE TABLE 'CustomerSetting'( CustomerSettingsId integer NOT NULL, CustomerId integer NOT NULL,Value text NULL,Key text NULL,Customer_TreeId integer NULL, PRIMARY KEY (CustomerSettingsId), CONSTRAINT 'FK_dbo.CustomerSettings_dbo.Trees_Customer_TreeId' FOREIGN KEY(Customer_TreeId) REFERENCES Tree(TreeId) on delete  cascade);

CREATE TABLE 'TreeValue'( TreeValueId integer NOT NULL,TreeId integer NOT NULL,Key text NULL,Value text NULL, PRIMARY KEY (TreeValueId), CONSTRAINT 'FK_dbo.TreeValues_dbo.Trees_TreeId' FOREIGN KEY(TreeId) REFERENCES Tree(TreeId) on delete  cascade);

CREATE TABLE 'TreeFile'( TreeFileId integer NOT NULL, Type integerNOT NULL,TreeId integer NOT NULL,FilePath text NULL,FileDate text NOT NULL,PRIMARY KEY(TreeFileId),CONSTRAINT 'FK_dbo.TreeFiles_dbo.Trees_TreeId' FOREIGN KEY(TreeId) REFERENCES Tree(TreeId) on delete  cascade);

CREATE TABLE 'Test'(TestId integer NOT NULL,TreeId integer NOT NULL,TestDate text NOT NULL, Evaluation integer NOT NULL,Inspector text NULL,SequenceName text NULL,ProtectionCLass text NULL,TesterSoftware text NULL,TesterSerialNumber text NULL,Tester text NULL,TesterUsed integer NOT NULL, BRITELINUser integer NOT NULL,PRIMARY KEY (TestId),CONSTRAINT 'FK_dbo.Tests_dbo.Trees_TreeId' FOREIGN KEY(TreeId) REFERENCES Tree(TreeId) on delete  cascade);

CREATE TABLE 'Measurment'(MeasurmentId integer NOT NULL,TestId integer NOT NULL,Date text NOT NULL, Type integer NOT NULL,Evaluate integer NOT NULL, SubType text NULL, Description text NULL, PRIMARY KEY(MeasurmentId), CONSTRAINT 'FK_dbo.Measurments_dbo.Tests_TestId' FOREIGN KEY(TestId) REFERENCES Test(TestId) ON DELETE CASCADE);

CREATE TABLE 'MeasurmentValue'(MeasurmentValueId integer NOT NULL, MeasurmentId integer NOT NULL,Key text NULL,Value text NULL,SubValue text NULL,Description text NULL,Evaluate integer NOT NULL,PRIMARY KEY(MeasurmentValueId), CONSTRAINT 'FK_dbo.MeasurmentValues_dbo.Measurments_MeasurmentId' FOREIGN KEY(MeasurmentId) REFERENCES Measurment(MeasurmentId) ON DELETE CASCADE);
