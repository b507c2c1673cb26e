-- The day's takings by receipt: fills RekDanKase anew with one row per fiscalised receipt of the
-- store and day (KasaFP with its lines in KasaFPSt): amount, tax and discount by tax group A-E,
-- total, cash top-up, advance, and the payment type's name. KrajDana reads the table after this.
CREATE OR ALTER PROCEDURE dbo.pos25_PazarDan @Datum datetime, @Objekat nvarchar(6)
AS
BEGIN
    DELETE FROM RekDanKase;

    INSERT INTO RekDanKase (Datum, Objekat, Kasa, Partner, Dokument, Placanje, VrstaPlacanja, Kartica,
        IznosA, PorezA, PopustA, IznosB, PorezB, PopustB, IznosC, PorezC, PopustC,
        IznosD, PorezD, PopustD, IznosE, PorezE, PopustE,
        Svega, Iznos2, IznosTr, Avans, Broj, OtpremnicaRacun, InvoiceFiskType)
    SELECT k.Datum, k.Objekat, k.Kasa, k.Partner, COALESCE(k.Dokument, ''), k.Placanje, p.VrstaPlacanja, c.Naziv,
        SUM(CASE WHEN s.TarifaA = 'A' THEN s.Iznos ELSE 0 END), SUM(CASE WHEN s.TarifaA = 'A' THEN s.Porez ELSE 0 END), SUM(CASE WHEN s.TarifaA = 'A' THEN s.Popust ELSE 0 END),
        SUM(CASE WHEN s.TarifaA = 'B' THEN s.Iznos ELSE 0 END), SUM(CASE WHEN s.TarifaA = 'B' THEN s.Porez ELSE 0 END), SUM(CASE WHEN s.TarifaA = 'B' THEN s.Popust ELSE 0 END),
        SUM(CASE WHEN s.TarifaA = 'C' THEN s.Iznos ELSE 0 END), SUM(CASE WHEN s.TarifaA = 'C' THEN s.Porez ELSE 0 END), SUM(CASE WHEN s.TarifaA = 'C' THEN s.Popust ELSE 0 END),
        SUM(CASE WHEN s.TarifaA = 'D' THEN s.Iznos ELSE 0 END), SUM(CASE WHEN s.TarifaA = 'D' THEN s.Porez ELSE 0 END), SUM(CASE WHEN s.TarifaA = 'D' THEN s.Popust ELSE 0 END),
        SUM(CASE WHEN s.TarifaA = 'E' THEN s.Iznos ELSE 0 END), SUM(CASE WHEN s.TarifaA = 'E' THEN s.Porez ELSE 0 END), SUM(CASE WHEN s.TarifaA = 'E' THEN s.Popust ELSE 0 END),
        ROUND(SUM(s.Iznos), 2), COALESCE(k.Iznos2, 0), COALESCE(k.Iznos, 0), COALESCE(k.Avans, 0),
        k.Broj, k.OtpremnicaRacun, k.InvoiceFiskType
    FROM KasaFP k
    INNER JOIN (SELECT Broj, TarifaA,
            Cena * Kolicina * (100 - COALESCE(Rabat, 0)) / 100 AS Iznos,
            Cena * Kolicina * (100 - COALESCE(Rabat, 0)) / 100 * COALESCE(Stopa, 0) / (100 + COALESCE(Stopa, 0)) AS Porez,
            Cena * Kolicina * COALESCE(Rabat, 0) / 100 AS Popust
        FROM KasaFPSt) s ON s.Broj = k.Broj
    LEFT JOIN Placanje p ON p.Placanje = k.Placanje
    LEFT JOIN PLKartice c ON c.PosTerminal = k.PosTerminal AND c.CardID = k.CardId
    WHERE k.Objekat = @Objekat AND CAST(k.Datum AS date) = CAST(@Datum AS date) AND k.PoslatNaFP = 1
    GROUP BY k.Broj, k.Datum, k.Objekat, k.Kasa, k.Partner, k.Dokument, k.Placanje, p.VrstaPlacanja, c.Naziv,
        k.Iznos2, k.Iznos, k.Avans, k.OtpremnicaRacun, k.InvoiceFiskType;
END
