-- The items sold in a day by the store for one payment type (fiscalised receipts, as in
-- pos25_PazarDan): by receipt (Broj, Dokument, Partner) for invoices (Placanje 1), summed over the
-- day for every other type. KrajDana makes the lines of the day's documents from these rows.
CREATE OR ALTER PROCEDURE dbo.pos4_ArtikliDan @Datum datetime, @Placanje int, @Objekat nvarchar(6)
AS
BEGIN
    SELECT x.Broj, x.Dokument, x.Partner, @Placanje AS Placanje, @Datum AS Datum,
        x.Sifra, x.Tarifa, x.TarifaA, x.Stopa, x.Cena, x.Rabat,
        SUM(x.Kolicina) AS Kolicina, SUM(x.Iznos) AS Iznos, SUM(x.Popust) AS Popust
    FROM (SELECT CASE WHEN @Placanje = 1 THEN k.Broj ELSE 0 END AS Broj,
            CASE WHEN @Placanje = 1 THEN k.Dokument ELSE '' END AS Dokument,
            CASE WHEN @Placanje = 1 THEN k.Partner ELSE '0000' END AS Partner,
            s.Sifra, a.Tarifa, s.TarifaA, s.Stopa, s.Cena, COALESCE(s.Rabat, 0) AS Rabat, s.Kolicina,
            s.Cena * s.Kolicina * (100 - COALESCE(s.Rabat, 0)) / 100 AS Iznos,
            s.Cena * s.Kolicina * COALESCE(s.Rabat, 0) / 100 AS Popust
        FROM KasaFP k
        INNER JOIN KasaFPSt s ON s.Broj = k.Broj
        LEFT JOIN ArtikliFP a ON a.Sifra = s.Sifra
        WHERE k.Objekat = @Objekat AND k.Placanje = @Placanje AND CAST(k.Datum AS date) = CAST(@Datum AS date)
            AND k.PoslatNaFP = 1 AND k.InvoiceFiskType NOT IN (2, 3)) x
    GROUP BY x.Broj, x.Dokument, x.Partner, x.Sifra, x.Tarifa, x.TarifaA, x.Stopa, x.Cena, x.Rabat
    HAVING SUM(x.Kolicina) <> 0
    ORDER BY x.Broj, x.Sifra;
END
