/*
 * Mutable record with nullable amount and date properties; the constructor sets Datum to the local
 * current time and both amounts to zero, leaving every string property null.
 */
using System;

namespace ZaltaRio.Data;

public class Depozit
{
    public int Id { get; set; }

    public DateTime? Datum { get; set; }

    public decimal? Ulaz { get; set; }

    public decimal? Izlaz { get; set; }

    public string Opis { get; set; }

    public string? FCDC { get; set; }

    public string? Operater { get; set; }

    public string? Kasa { get; set; }

    public string? TcrCode { get; set; }

    public Depozit()
    {
        Datum = DateTime.Now;
        Ulaz = 0;
        Izlaz = 0;
    }
}
