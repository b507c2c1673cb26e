-- Makes the invoice document (Izlaz0/Izlaz, change code 211) of one fiscalised receipt (KasaFP
-- @Broj, with its lines), numbered after the highest Izlaz0.Broj as KrajDana numbers its
-- documents, and returns its number (Broj).
CREATE OR ALTER PROCEDURE dbo.pos25_NapraviRacun @Broj int
AS
BEGIN
    INSERT INTO Izlaz0 (Broj, Objekat, Datum, Dokument, Promena, Placanje, Partner, Valuta, Prenet, StatusD,
        TipkPDV, TipuPDV, Iznos, Avans, OtpremnicaRacun, InvoiceFiskType, Kasa, BrojBona, Opis,
        Placeno, ok, Knjizeno, Protokol, Operater, Smena, SysDatum)
    SELECT (SELECT COALESCE(MAX(d.Broj), 0) + 1 FROM Izlaz0 d), k.Objekat, k.Datum, LEFT(k.Dokument, 15), 211, k.Placanje,
        k.Partner, k.Datum, 0, 0, 0, 0, k.Iznos, k.Avans, k.OtpremnicaRacun, k.InvoiceFiskType, k.Kasa,
        LEFT(k.Dokument, 6), CONCAT('Na osnovu fiskalnog bloka br. ', k.Dokument),
        0, 1, 0, 0, 0, 0, CURRENT_TIMESTAMP
    FROM KasaFP k
    WHERE k.Broj = @Broj;

    INSERT INTO Izlaz (Broj, RedBroj, Sifra, Kolicina, Cena, Stopa, Tarifa, Opis, Rabat, Iznos,
        Knjizeno, Porez, Protokol, OKup, NabCena, Operater)
    SELECT (SELECT MAX(d.Broj) FROM Izlaz0 d), s.RedBroj, s.Sifra, s.Kolicina, s.Cena, s.Stopa, a.Tarifa, s.TarifaA,
        s.Rabat, s.Cena * s.Kolicina * (100 - COALESCE(s.Rabat, 0)) / 100,
        0, 0, 0, 1, 0, 0
    FROM KasaFPSt s
    LEFT JOIN ArtikliFP a ON a.Sifra = s.Sifra
    WHERE s.Broj = @Broj;

    SELECT MAX(d.Broj) AS Broj FROM Izlaz0 d;
END
