/*
 * Brings an existing SQL Server database up to the schema the program expects by running a series
 * of check-then-change steps over one open connection through Dapper. Each step first queries the
 * catalog through column properties, INFORMATION_SCHEMA or the presence helpers. It then issues
 * ALTER, CREATE or UPDATE statements only when the expected shape is missing. Some steps also read
 * stored procedure text from script files in the working directory and execute it. The steps run
 * in a fixed order with no surrounding transaction, so each statement takes effect as it executes,
 * and an exception stops the remaining steps while earlier changes stay in place.
 */
using ZaltaRio.Data;
using System;
using System.IO;
using System.Linq;
using Dapper;

namespace ZaltaRio.DataAccess
{
    public partial class KasaUow : IKasaUow
    {
        /// <summary>
        /// Most steps test for their target before changing anything, so on a database already in
        /// the expected shape they run only their catalog queries.
        /// </summary>
        public void ProveriStrukturu()
        {
            CheckConnection();

            // The connection is disposed when this block ends, and every statement below shares
            // this single connection.
            using (var dbc = GetOpenConnectionLok())
            {
                // Opens the connection only when the helper hands it back closed, so the method
                // works whether or not it arrives open.
                if (dbc.State != System.Data.ConnectionState.Open)
                {
                    dbc.Open();
                }

                // COLUMNPROPERTY returns 1 when Firma.Id is an identity column and 0 when it is
                // not. The single-row result is mapped onto Firma, so that flag lands in its Id
                // property.
                const string sqlCheckId = @"select columnproperty(object_id('Firma'),'Id','IsIdentity') as Id";
                var firma = dbc.QueryFirstOrDefault<Firma>(sqlCheckId);
                // Only the non-identity case is rebuilt: Id is dropped and re-added as an
                // identity, and the primary key is recreated on Sifra.
                if (firma != null && firma.Id == 0)
                {
                    const string sqlNemaId = @"SELECT TABLE_NAME as Naziv FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS WHERE CONSTRAINT_NAME='PK_Firma' and TABLE_NAME = 'Firma'";
                    var pk = dbc.QueryFirstOrDefault<Firma>(sqlNemaId);
                    // Dropping a constraint by name fails when that name does not exist, so its
                    // presence is queried first. Dropping it also frees the name PK_Firma for
                    // reuse below.
                    if (pk != null && pk.Naziv.ToLower() == "firma")
                    {
                        const string sqlNemaIdDrop = "ALTER TABLE Firma DROP CONSTRAINT PK_Firma";
                        dbc.Execute(sqlNemaIdDrop);
                    }

                    // The same check under the name PK_Firme; either name, both or neither may be
                    // present.
                    const string sqlNemaId2 = @"SELECT TABLE_NAME as Naziv FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS WHERE CONSTRAINT_NAME='PK_Firme' and TABLE_NAME = 'Firma'";
                    pk = dbc.QueryFirstOrDefault<Firma>(sqlNemaId2);
                    if (pk != null && pk.Naziv.ToLower() == "firma")
                    {
                        const string sqlNemaIdDrop2 = "ALTER TABLE Firma DROP CONSTRAINT PK_Firme";
                        dbc.Execute(sqlNemaIdDrop2);
                    }

                    string alterTableIdnt = "ALTER TABLE Firma DROP COLUMN Id";
                    dbc.Execute(alterTableIdnt);

                    // Adding an identity column numbers the existing rows from 1000 upward in
                    // steps of 1, so the first row gets 1000 and the second 1001.
                    alterTableIdnt = "ALTER TABLE Firma ADD Id int IDENTITY(1000,1) NOT NULL";
                    dbc.Execute(alterTableIdnt);

                    // The new key is on Sifra, not Id, and adding it succeeds only if Sifra holds
                    // no duplicates or NULLs.
                    alterTableIdnt = "ALTER TABLE Firma ADD CONSTRAINT PK_Firma PRIMARY KEY (Sifra)";
                    dbc.Execute(alterTableIdnt);
                }

                {
                    // COL_LENGTH reports bytes, and nvarchar uses two bytes per character, so
                    // nvarchar(150) is 300 bytes and any smaller width makes the WHERE true. The
                    // count is over KasaFP rows, so on an empty table it is 0 and the column is
                    // left unchanged.
                    const string sqlProveraKasaFP = @"SELECT Count(*) AS Brojac FROM dbo.KasaFP where COL_LENGTH('KasaFp','Opis') < 300";
                    var opsislecid1 = dbc.Query(sqlProveraKasaFP, buffered: true);
                    if (opsislecid1 != null && opsislecid1.Any())
                    {
                        var kasaid1 = opsislecid1.First();
                        // Brojac comes back on a dynamic row, hence the cast to int? before the
                        // comparison.
                        if ((int?)kasaid1.Brojac >= 1)
                        {
                            string alterTableKasaFp = "ALTER TABLE dbo.KasaFP ALTER COLUMN Opis nvarchar(150)";
                            dbc.Execute(alterTableKasaFp);
                        }
                    }

                    // Same pattern: nvarchar(50) is 100 bytes, so Dokument is widened when it is
                    // shorter than that and PrenosLog has at least one row.
                    const string sqlProveraPrenosLog = @"SELECT COUNT(*) AS Brojac FROM dbo.PrenosLog where COL_LENGTH('PrenosLog','Dokument') < 100";
                    var opsisled2 = dbc.Query(sqlProveraPrenosLog, buffered: true);
                    if (opsisled2 != null && opsisled2.Any())
                    {
                        var kasaid2 = opsisled2.First();
                        if ((int?)kasaid2.Brojac >= 1)
                        {
                            string alterTableKasaFp = "ALTER TABLE dbo.PrenosLog ALTER COLUMN Dokument nvarchar(50)";
                            dbc.Execute(alterTableKasaFp);
                        }
                    }
                }

                // Creates BankersRound only when no dbo function by that name exists, so an
                // existing definition is never replaced.
                const string sqlBankersRound = @"SELECT  1 as Broj FROM Information_schema.Routines WHERE Specific_schema = 'dbo' AND specific_name = 'BankersRound' AND Routine_Type = 'FUNCTION'";
                if (dbc.QueryFirstOrDefault<KasaFp>(sqlBankersRound) == null)
                {
                    // Rounds halves to the even neighbour. With @Digits 0 and 2.5, the truncated
                    // value is 2, and the gap 0.5 times 10 equals 5, so it is a tie. Because 2 is
                    // even, truncation keeps 2. For 3.5 the truncated 3 is odd, so ordinary
                    // rounding gives 4. A non-tie such as 2.6 goes through plain Round and gives
                    // 3.
                    var fun = @"Create   Function [dbo].[BankersRound](@Val Decimal(32,16), @Digits Int)
	Returns Decimal(32,16)
	AS
	Begin
		Return Case When Abs(@Val - Round(@Val, @Digits, 1)) * Power(10, @Digits+1) = 5 
					Then Round(@Val, @Digits, Case When Convert(int, Round(abs(@Val) * power(10,@Digits), 0, 1)) % 2 = 1 Then 0 Else 1 End)
					Else Round(@Val, @Digits)
					End
	End";

                    dbc.Execute(fun);
                }

                // Matches pos4_PazarDan only when it was last altered before the cutoff in the
                // query, so the script applies only to an older procedure. The script path is
                // relative to the process's current directory.
                const string sqlProcedura = @"SELECT  specific_name as Dokument, ROUTINE_TYPE as Opis, LAST_ALTERED as Datum FROM Information_schema.Routines WHERE Specific_schema = 'dbo' AND specific_name = 'pos4_PazarDan' AND Routine_Type = 'PROCEDURE' and LAST_ALTERED < '2023-06-20'";
                if (dbc.QueryFirstOrDefault<KasaFp>(sqlProcedura) != null && File.Exists("pos4_PazarDan2023jun.sql"))
                {
                    var fun = File.ReadAllText("pos4_PazarDan2023jun.sql");
                    dbc.Execute(fun);

                    // The payment-type labels are rewritten only together with the script and are
                    // keyed by the Placanje codes 1 to 4.
                    var sqlVrstaPlacanja = @"UPDATE Placanje set VrstaPlacanja = 'Biznis Kartica' where Placanje = 4";
                    dbc.Execute(sqlVrstaPlacanja);

                    sqlVrstaPlacanja = @"UPDATE Placanje set VrstaPlacanja = 'Kartica' where Placanje = 3";
                    dbc.Execute(sqlVrstaPlacanja);

                    sqlVrstaPlacanja = @"UPDATE Placanje set VrstaPlacanja = 'Račun' where Placanje = 1";
                    dbc.Execute(sqlVrstaPlacanja);

                    sqlVrstaPlacanja = @"UPDATE Placanje set VrstaPlacanja = 'Gotovina' where Placanje = 2";
                    dbc.Execute(sqlVrstaPlacanja);

                }

                // Same rule for pos4_ArtikliDan with its own cutoff and script; if the file is
                // missing, the step is skipped without error and checked again on the next call.
                const string sqlProcedura1 = @"SELECT  specific_name as Dokument, ROUTINE_TYPE as Opis, LAST_ALTERED as Datum FROM Information_schema.Routines WHERE Specific_schema = 'dbo' AND specific_name = 'pos4_ArtikliDan' AND Routine_Type = 'PROCEDURE' and LAST_ALTERED < '2023-07-06'";
                if (dbc.QueryFirstOrDefault<KasaFp>(sqlProcedura1) != null && File.Exists("pos4_ArtikliDanJul2023.sql"))
                {
                    var fun = File.ReadAllText("pos4_ArtikliDanJul2023.sql");
                    dbc.Execute(fun);
                }

                // Only the first new column is checked; the other columns in the same ALTER are
                // taken to exist whenever Ikof does.
                if (!PoljePostoji("KasaFP", "Ikof", dbc))
                {
                    const string kasaFpA = @"Alter Table KasaFP ADD [Ikof] [varchar](32) NULL, [Jikr] [varchar](36) NULL, [OperaterCode] [varchar](10) NULL, [BusinessUnitCode] [nvarchar](10) NULL, [TcrCode] [nvarchar](10) NULL, DatumFiskal [datetime] NULL, [QrCode] [varchar](512) NULL";
                    dbc.Execute(kasaFpA);
                }

                if (!PoljePostoji("KasaFP", "TaxPeriod", dbc))
                {
                    const string kasaFpA = @"Alter Table KasaFP ADD [TaxPeriod] [varchar](7) NULL, [Porudzba] [numeric](10,2) NULL, [NaknadnaDostava] [tinyint] NULL";
                    dbc.Execute(kasaFpA);
                }

                if (!PoljePostoji("KasaFPSt", "Opis", dbc))
                {
                    const string kasaFpStA = @"Alter Table KasaFPSt ADD [Opis] [nvarchar](150) NULL";
                    dbc.Execute(kasaFpStA);
                }

                if (!PoljePostoji("KasaFP", "ExterniDokument", dbc))
                {
                    const string kasaFpA = @"Alter Table KasaFP ADD [ExterniDokument] [nvarchar](40) NULL";
                    dbc.Execute(kasaFpA);
                }

                if (!TabelaPostoji("Rezervacije", dbc))
                {
                    // The foreign key cascades, so deleting a KasaFP row removes its Rezervacije
                    // rows, and the unique index below rejects a second row with the same
                    // RezervacijaId.
                    var crtTabl = @"CREATE TABLE dbo.Rezervacije (Id int identity(1, 1) not null, Broj int not null, RezervacijaId UNIQUEIDENTIFIER  not null, RezervacijaBroj nvarchar(20) not null, IdRezervacije nvarchar(20) not null, Datum datetime not null, PocetakVoznje datetime not null, Iznos decimal(12, 2) not null, KlijentNaziv nvarchar(100) null, KlijentPib nvarchar(13) null, Relacija nvarchar(150) null, Vozilo nvarchar(100) null, Vozac nvarchar(50) null, Constraint [PK_Rezervacije] PRIMARY KEY (Id),CONSTRAINT [FK_Rezervacije_KasaFP] FOREIGN KEY ([Broj]) REFERENCES [dbo].[KasaFP] ([Broj]) ON DELETE CASCADE )";
                    dbc.Execute(crtTabl);

                    crtTabl = "CREATE UNIQUE INDEX IX_RezervacijaId ON dbo.Rezervacije (RezervacijaId)";
                    dbc.Execute(crtTabl);
                }

                if (!PoljePostoji("KasaFP", "IkofRef", dbc))
                {
                    const string kasaFpA = @"Alter Table KasaFP ADD [IkofRef] [varchar](32) NULL, [OrderIkofRef] [varchar](32) NULL, [BrojKarte] [nvarchar](30) NULL";
                    dbc.Execute(kasaFpA);
                    // Runs as a separate Execute after the ALTER because SQL Server compiles a
                    // whole batch before running it, so IkofRef could not be referenced in the
                    // batch that adds it. Only reversed rows whose Opis is exactly 32 characters
                    // long, the width of IkofRef, are copied.
                    const string sqlRefund = @"Update KasaFP set IkofRef = Opis where Stornirano <> 0 and Len(Opis) = 32";
                    dbc.Execute(sqlRefund);
                }

                if (!PoljePostoji("KasaFP", "OrderZatvoren", dbc))
                {
                    // NOT NULL with a DEFAULT fills every existing row with 0.
                    const string kasaFpA = @"Alter Table KasaFP ADD [OrderZatvoren] [bit] not null DEFAULT (0), [OtpremnicaRacun] [bit] NOT NULL DEFAULT (0)";
                    dbc.Execute(kasaFpA);
                }

                if (!PoljePostoji("Izlaz0", "InvoiceFiskType", dbc))
                {
                    const string kasaFpA = @"Alter Table Izlaz0 ADD [InvoiceFiskType] [int] DEFAULT (0), [OtpremnicaRacun] [bit] NOT NULL DEFAULT (0), [IkofRef] [varchar](32) NULL";
                    dbc.Execute(kasaFpA);

                    // InvoiceFiskType was added as nullable, so existing rows hold NULL rather
                    // than the default. This UPDATE sets them all to 0, and the next one marks
                    // negative amounts with 1.
                    const string sqlUpdate = @"Update Izlaz0 set InvoiceFiskType = 0";
                    dbc.Execute(sqlUpdate);
                    const string sqlUpdate1 = @"Update Izlaz0 set InvoiceFiskType = 1 Where Iznos < 0";
                    dbc.Execute(sqlUpdate1);
                }

                // Covers databases where InvoiceFiskType already existed but IkofRef did not;
                // after the block above has run, IkofRef is present and this step is skipped.
                if (!PoljePostoji("Izlaz0", "IkofRef", dbc))
                {
                    const string kasaFpA = @"Alter Table Izlaz0 ADD [IkofRef] [varchar](32) NULL";
                    dbc.Execute(kasaFpA);
                }

                if (!PoljePostoji("KasaFP", "InvoiceFiskType", dbc))
                {
                    // Here the column is NOT NULL, so existing rows already receive 0 and only
                    // negative amounts need updating.
                    const string kasaFpA = @"Alter Table KasaFP ADD [InvoiceFiskType] [int] NOT NULL DEFAULT (0)";
                    dbc.Execute(kasaFpA);

                    const string sqlUpdate1 = @"Update KasaFP set InvoiceFiskType = 1 Where Iznos < 0";
                    dbc.Execute(sqlUpdate1);

                    // The Zakljucenja columns are tied to this KasaFP check, so they are added in
                    // the same pass as KasaFP.InvoiceFiskType.
                    const string zaklA = @"ALTER TABLE [Zakljucenja] ADD [AvansCount] [int], AvansTotal [decimal](19,4), AvansTax [decimal](19,4), [OsnA] decimal(18,4), [OsnB] decimal(18,4), [OsnC] decimal(18,4), [OsnD] decimal(18,4), [OsnE] decimal(18,4), [OsnF] decimal(18,4), [OsnG] decimal(18,4), [OsnH] decimal(18,4), [StopaA] decimal(5,2), [StopaB] decimal(5,2), [StopaC] decimal(5,2), [StopaD] decimal(5,2), [StopaE] decimal(5,2), [StopaF] decimal(5,2), [StopaG] decimal(5,2), [StopaH] decimal(5,2), [PorezA] decimal(18,4), [PorezB] decimal(18,4), [PorezC] decimal(18,4), [PorezD] decimal(18,4), [PorezE] decimal(18,4), [PorezF] decimal(18,4), [PorezG] decimal(18,4), [PorezH] decimal(18,4)";
                    dbc.Execute(zaklA);
                }
                else
                {
                    // When KasaFP already has the column, only the Stopa rate columns are added,
                    // and only if StopaA is missing.
                    if (!PoljePostoji("Zakljucenja", "StopaA", dbc))
                    {
                        const string zaklA = @"ALTER TABLE [Zakljucenja] ADD [StopaA] decimal(5,2), [StopaB] decimal(5,2), [StopaC] decimal(5,2), [StopaD] decimal(5,2), [StopaE] decimal(5,2), [StopaF] decimal(5,2), [StopaG] decimal(5,2), [StopaH] decimal(5,2) ";
                        dbc.Execute(zaklA);
                    }
                }

                if (!TabelaPostoji("RacunIkofRefs", dbc))
                {
                    // Rows are deleted along with their KasaFP row through the cascading key on
                    // Broj, and the two indexes serve lookups by Ikof and by Broj.
                    var crtTabl = @"CREATE TABLE dbo.RacunIkofRefs (Id int identity(1, 1) not null, Broj int not null, BrojRacun0 int, BrojRacunU0 int, BrojKasaFp int not null, BrojIzlaz0 int, Ikof varchar(32) not null, Jikr varchar(36) null, Datum datetime not null, Iznos decimal(10, 2) not null, Constraint [PK_RacunIkofRefs] PRIMARY KEY (Id),CONSTRAINT [FK_RacunIkofRefs_KasaFP] FOREIGN KEY ([Broj]) REFERENCES [dbo].[KasaFP] ([Broj]) ON DELETE CASCADE )";
                    dbc.Execute(crtTabl);

                    string sqlText = "CREATE INDEX [ix_RacunIkofRefs_ikof] ON RacunIkofRefs (Ikof ASC);";
                    dbc.Execute(sqlText);

                    sqlText = "CREATE INDEX [ix_RacunIkofRefs_Broj] ON RacunIkofRefs (Broj ASC);";
                    dbc.Execute(sqlText);
                }

                if (!PoljePostoji("KasaFP", "BrojCash", dbc))
                {
                    const string kasaFpA = @"Alter Table KasaFP ADD [BrojCash] int NULL, [BrojNoCash] int NULL, [InvNum] nvarchar(50) null";
                    dbc.Execute(kasaFpA);

                    // Backfills existing rows, which would otherwise keep NULL in the new nullable
                    // columns; InvNum starts as a copy of Dokument.
                    const string sqlUpdate = @"Update KasaFP set BrojCash = 0, BrojNoCash = 0, InvNum = Dokument";
                    dbc.Execute(sqlUpdate);
                }

                // BuCode and TcrCode are checked separately, so either can be added without the
                // other.
                if (!PoljePostoji("Objekat", "BuCode", dbc))
                {
                    const string kasaFpA = @"Alter Table Objekat ADD [BuCode] [nvarchar](10) NULL";
                    dbc.Execute(kasaFpA);
                }

                if (!PoljePostoji("Objekat", "TcrCode", dbc))
                {
                    const string kasaFpA = @"Alter Table Objekat ADD [TcrCode] [nvarchar](10) NULL";
                    dbc.Execute(kasaFpA);
                }

                if (!PoljePostoji("Partneri", "Tic", dbc))
                {
                    const string kasaFpA = @"Alter Table Partneri ADD [Tic] [nvarchar](20) NULL";
                    dbc.Execute(kasaFpA);
                }

                // Unlike the pos4 steps, no date is checked here. The pos25 procedures are created
                // only when absent and when their script file exists, and an existing procedure is
                // left as it is.
                const string sqlProcedura3 = @"SELECT  specific_name as Dokument, ROUTINE_TYPE as Opis, LAST_ALTERED as Datum FROM Information_schema.Routines WHERE Specific_schema = 'dbo' AND specific_name = 'pos25_PazarDan' AND Routine_Type = 'PROCEDURE'";
                if (dbc.QueryFirstOrDefault<KasaFp>(sqlProcedura3) == null && File.Exists("pos25_PazarDan.sql"))
                {
                    var fun = File.ReadAllText("pos25_PazarDan.sql");
                    dbc.Execute(fun);
                }

                const string sqlProcedura2 = @"SELECT  specific_name as Dokument, ROUTINE_TYPE as Opis, LAST_ALTERED as Datum FROM Information_schema.Routines WHERE Specific_schema = 'dbo' AND specific_name = 'pos25_NapraviRacun' AND Routine_Type = 'PROCEDURE' ";
                // These are the last steps, so a failure here leaves every earlier change in the
                // database.
                if (dbc.QueryFirstOrDefault<KasaFp>(sqlProcedura2) == null && File.Exists("pos25_NapraviRacun.sql"))
                {
                    var fun = File.ReadAllText("pos25_NapraviRacun.sql");
                    dbc.Execute(fun);
                }
            }
        }
    }
}
