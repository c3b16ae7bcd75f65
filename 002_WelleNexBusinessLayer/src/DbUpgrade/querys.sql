CREATE TABLE Lists (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY, [Section] text(255), [Val] text(255))
