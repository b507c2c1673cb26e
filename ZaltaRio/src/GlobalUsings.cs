// The register's payment block and its line are the fiscal printer part's KasaBlokFP and StavkaFP.
global using KasaBlok = ZaltaRio.FP.KasaBlokFP;
global using Stavka = ZaltaRio.FP.StavkaFP;
