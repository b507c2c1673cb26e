-- Brings the register's article stock (ArtikliFP.Zalihe) up to the stock in Stanje, over all stores.
CREATE OR ALTER PROCEDURE dbo.posAzurirajZalihe
AS
BEGIN
    UPDATE ArtikliFP SET Zalihe = (SELECT SUM(z.Zalihe) FROM Stanje z WHERE z.Sifra = ArtikliFP.Sifra)
    WHERE EXISTS (SELECT 1 FROM Stanje z WHERE z.Sifra = ArtikliFP.Sifra);
END
