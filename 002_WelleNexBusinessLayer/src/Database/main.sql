CREATE TABLE Settings ([Section] text(255), [Key] text(255), [Val] memo)
CREATE TABLE DokumentAuftrag (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY)
