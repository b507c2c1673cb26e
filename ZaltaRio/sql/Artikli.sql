-- A few articles for the register (run.sh start loads them once; they stay as the register changes them).
INSERT INTO ArtikliFP (Sifra, Artikal, NazivArtikla, JM, Tarifa, Cena, Barkod, PLU, Zalihe, Marker, SlobodnaCena, Decimale, Kategorija, Rabat, Unos_L)
SELECT 1, '1', 'Hljeb bijeli', 'kom', 'A', 1.20, '3890000000013', 1, 100, 1, 0, 0, 1, 0, 'N' WHERE NOT EXISTS (SELECT 1 FROM ArtikliFP WHERE Sifra = 1);
INSERT INTO ArtikliFP (Sifra, Artikal, NazivArtikla, JM, Tarifa, Cena, Barkod, PLU, Zalihe, Marker, SlobodnaCena, Decimale, Kategorija, Rabat, Unos_L)
SELECT 2, '2', 'Mlijeko 1l', 'kom', 'A', 1.10, '3890000000020', 2, 100, 1, 0, 0, 1, 0, 'N' WHERE NOT EXISTS (SELECT 1 FROM ArtikliFP WHERE Sifra = 2);
INSERT INTO ArtikliFP (Sifra, Artikal, NazivArtikla, JM, Tarifa, Cena, Barkod, PLU, Zalihe, Marker, SlobodnaCena, Decimale, Kategorija, Rabat, Unos_L)
SELECT 3, '3', 'Jabuke', 'kg', 'A', 1.50, '3890000000037', 3, 100, 1, 0, 1, 1, 0, 'N' WHERE NOT EXISTS (SELECT 1 FROM ArtikliFP WHERE Sifra = 3);
INSERT INTO ArtikliFP (Sifra, Artikal, NazivArtikla, JM, Tarifa, Cena, Barkod, PLU, Zalihe, Marker, SlobodnaCena, Decimale, Kategorija, Rabat, Unos_L)
SELECT 4, '4', 'Kafa 200g', 'kom', 'A', 3.50, '3890000000044', 4, 100, 1, 0, 0, 1, 0, 'N' WHERE NOT EXISTS (SELECT 1 FROM ArtikliFP WHERE Sifra = 4);
