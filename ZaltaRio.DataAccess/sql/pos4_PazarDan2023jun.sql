-- The older entry point of the day's takings: the same summary as pos25_PazarDan, into RekDanKase.
CREATE OR ALTER PROCEDURE dbo.pos4_PazarDan @Datum datetime, @Objekat nvarchar(6)
AS
BEGIN
    EXEC dbo.pos25_PazarDan @Datum, @Objekat;
END
