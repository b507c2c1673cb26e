-- Posts one sales document (Izlaz0/Izlaz, @lBroj): takes its quantities off the store's stock
-- (Stanje, a missing article gets its row) and marks the document and its lines as posted. A
-- document already posted is left as it is.
CREATE OR ALTER PROCEDURE dbo.pos_KnjiziProdaju @lBroj int
AS
BEGIN
    INSERT INTO Stanje (Objekat, Sifra, Zalihe)
    SELECT DISTINCT d.Objekat, i.Sifra, 0
    FROM Izlaz0 d INNER JOIN Izlaz i ON i.Broj = d.Broj
    WHERE d.Broj = @lBroj AND d.Knjizeno = 0
        AND NOT EXISTS (SELECT 1 FROM Stanje z WHERE z.Objekat = d.Objekat AND z.Sifra = i.Sifra);

    UPDATE Stanje SET Zalihe = COALESCE(Zalihe, 0) - (SELECT SUM(i.Kolicina)
            FROM Izlaz0 d INNER JOIN Izlaz i ON i.Broj = d.Broj
            WHERE d.Broj = @lBroj AND d.Knjizeno = 0 AND d.Objekat = Stanje.Objekat AND i.Sifra = Stanje.Sifra)
    WHERE EXISTS (SELECT 1 FROM Izlaz0 d INNER JOIN Izlaz i ON i.Broj = d.Broj
            WHERE d.Broj = @lBroj AND d.Knjizeno = 0 AND d.Objekat = Stanje.Objekat AND i.Sifra = Stanje.Sifra);

    UPDATE Izlaz SET Knjizeno = 1 WHERE Broj = @lBroj;
    UPDATE Izlaz0 SET Knjizeno = 1 WHERE Broj = @lBroj;
END
