-- Stand-in for SQL Server's own catalog objects that the program reads (MariaDB SQL, made in each
-- database the stand-in creates; statements are separated by lines holding only $$).
CREATE OR REPLACE VIEW sysobjects AS
  SELECT CAST(CRC32(LOWER(TABLE_NAME)) AS SIGNED) AS id, TABLE_NAME AS name,
         IF(TABLE_TYPE = 'VIEW', 'V', 'U') AS type, IF(TABLE_TYPE = 'VIEW', 'V', 'U') AS xtype,
         IF(TABLE_TYPE = 'VIEW', 2, 3) AS sysstat, 1 AS uid
    FROM information_schema.TABLES WHERE TABLE_SCHEMA = '{db}'
  UNION ALL
  SELECT CAST(CRC32(LOWER(ROUTINE_NAME)) AS SIGNED), ROUTINE_NAME, IF(ROUTINE_TYPE = 'PROCEDURE', 'P', 'FN'),
         IF(ROUTINE_TYPE = 'PROCEDURE', 'P', 'FN'), 0, 1
    FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = '{db}'
$$
CREATE OR REPLACE VIEW syscolumns AS
  SELECT CAST(CRC32(LOWER(TABLE_NAME)) AS SIGNED) AS id, COLUMN_NAME AS name, ORDINAL_POSITION AS colid,
         IF(IS_NULLABLE = 'YES', 1, 0) AS isnullable
    FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = '{db}'
$$
CREATE OR REPLACE FUNCTION object_id(n VARCHAR(300)) RETURNS BIGINT READS SQL DATA
BEGIN
  DECLARE b VARCHAR(300) DEFAULT REPLACE(REPLACE(REPLACE(n, '[', ''), ']', ''), '`', '');
  IF LOWER(b) LIKE 'dbo.%' THEN SET b = SUBSTRING(b, 5); END IF;
  RETURN (SELECT MIN(id) FROM sysobjects WHERE name = b);
END
$$
CREATE OR REPLACE FUNCTION col_length(t VARCHAR(300), c VARCHAR(300)) RETURNS INT READS SQL DATA
BEGIN
  DECLARE b VARCHAR(300) DEFAULT REPLACE(REPLACE(REPLACE(t, '[', ''), ']', ''), '`', '');
  IF LOWER(b) LIKE 'dbo.%' THEN SET b = SUBSTRING(b, 5); END IF;
  RETURN (SELECT CASE WHEN DATA_TYPE IN ('longtext', 'longblob') THEN -1
                      WHEN CHARACTER_MAXIMUM_LENGTH IS NOT NULL THEN CHARACTER_MAXIMUM_LENGTH * 2
                      WHEN DATA_TYPE = 'int' THEN 4 WHEN DATA_TYPE = 'smallint' THEN 2 WHEN DATA_TYPE = 'bigint' THEN 8
                      WHEN DATA_TYPE = 'datetime' THEN 8 WHEN DATA_TYPE IN ('tinyint', 'bit') THEN 1
                      WHEN DATA_TYPE = 'decimal' THEN IF(NUMERIC_PRECISION < 10, 5, IF(NUMERIC_PRECISION < 20, 9, IF(NUMERIC_PRECISION < 29, 13, 17)))
                      ELSE 8 END
            FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = '{db}' AND TABLE_NAME = b AND COLUMN_NAME = c);
END
$$
CREATE OR REPLACE FUNCTION columnproperty(i BIGINT, c VARCHAR(300), p VARCHAR(100)) RETURNS INT READS SQL DATA
  RETURN (SELECT CASE LOWER(p) WHEN 'isidentity' THEN IF(EXTRA LIKE '%auto_increment%', 1, 0)
                               WHEN 'allowsnull' THEN IF(IS_NULLABLE = 'YES', 1, 0) END
            FROM information_schema.COLUMNS
           WHERE TABLE_SCHEMA = '{db}' AND CAST(CRC32(LOWER(TABLE_NAME)) AS SIGNED) = i AND COLUMN_NAME = c)
$$
CREATE OR REPLACE FUNCTION tsql_round(x DECIMAL(65,30), d INT, f INT) RETURNS DECIMAL(65,30) DETERMINISTIC
  RETURN IF(f <> 0, TRUNCATE(x, d), ROUND(x, d))
