CREATE TABLE Settings ([Section] text(255), [Key] text(255), [Val] memo)
CREATE TABLE DokumentAuftrag (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY)
CREATE TABLE Customers (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY, [Nummer] text(255), [Anrede] text(255), [Firma] text(255), [Kontaktperson] text(255), [Adresse] memo, [Plz] text(50), [Ort] text(255), [Land] text(255), [UID] text(50), [LieferAdresse] memo, [Steuernummer] text(255), [Email] text(255), [Telefon] text(255), [Fax] text(255), [TelefonPrivat] text(255), [Mobil] text(255))
