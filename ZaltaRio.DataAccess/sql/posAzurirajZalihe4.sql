-- Brings the register's article stock (ArtikliFP.Zalihe) up to the store's stock in Stanje.
CREATE OR ALTER PROCEDURE dbo.posAzurirajZalihe4 @Objekat nvarchar(6)
AS
BEGIN
    UPDATE ArtikliFP SET Zalihe = (SELECT z.Zalihe FROM Stanje z WHERE z.Objekat = @Objekat AND z.Sifra = ArtikliFP.Sifra)
    WHERE EXISTS (SELECT 1 FROM Stanje z WHERE z.Objekat = @Objekat AND z.Sifra = ArtikliFP.Sifra);
END
