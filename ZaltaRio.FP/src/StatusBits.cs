/*
 * A flat set of boolean status flags with no logic of its own. Most flags are private fields
 * exposed through get/set properties named after the condition. _bit13 is exposed through a
 * property named bit13, while bit31, bit34, bit35, bit41 and bit52 are public fields with no
 * property. Every flag starts false, and each setter changes only its own flag, so nothing keeps
 * related flags consistent with each other.
 */
namespace ZaltaRio.FP
{
    public class StatusBits
    {
        /// <summary>
        /// The backing fields follow the same order as the properties below.
        /// </summary>
        private bool _SintaksnaGreska;
        private bool _KodPrimljeneKomandeNijeIspravan;
        private bool _DatumIVremeNisuZadati;
        private bool _NijePovezanSaDisplejem;
        private bool _NeispravanMehanizam;
        private bool _OpstaGreska;
        private bool _VeciBrojZnakovaOdDozvoljenog;
        private bool _KomandaNijeDozvoljenauFiskModu;
        private bool _HitnoBrisanje;
        /// <summary>
        /// Backing field for the property that keeps the name bit13.
        /// </summary>
        private bool _bit13;
        private bool _RAMUnisten;
        private bool _PoklopacOtvoren;
        private bool _NemaPapiraObeTreke;
        private bool _MaloPapiraObeTrake;
        /// <summary>
        /// Paper flags for both rolls and for the control roll are independent fields, so any
        /// combination of them can be set at once.
        /// </summary>
        private bool _NemePapiraKontrolnaTraka;
        /// <summary>
        /// OtvorenFiskalniIsecak and OtvorenNefiskalniIsecak are separate flags; the class itself
        /// does not stop both from being true.
        /// </summary>
        private bool _OtvorenFiskalniIsecak;
        private bool _ParipPriKrajuKontrolnaTraka;
        private bool _OtvorenNefiskalniIsecak;
        private bool _DozvoljenoAutomatskoSecenje;
        private bool _ZadajeTransparentniDisplej;
        private bool _BrzinaPrenosaNaPortJeZadata;
        /// <summary>
        /// bit31, bit34, bit35, bit41 and later bit52 are read and written directly as fields,
        /// unlike the flags around them.
        /// </summary>
        public bool bit31;
        public bool bit34;
        public bool bit35;
        public bool bit41;
        /// <summary>
        /// The names of these fields carry FM, which the code uses without explanation.
        /// </summary>
        private bool _GreskaKodUpisaUFM;
        private bool _NePostojiModulFM;
        private bool _ImaManjeOd50MestaZaUpisUFM;
        private bool _FiskalnaMemorijeJePuna;
        private bool _GresakaFiskMemorije;
        private bool _FiskalnaMemorijaReadOnly;
        private bool _FiskalnaMemorijaFormatirana;
        private bool _StampacJeUFiskalnomRadu;
        private bool _ZadateSuPoreskeStope;
        private bool _ProgramiraniJeSerBrojFM;
        /// <summary>
        /// Public field with no property, like bit31 to bit41.
        /// </summary>
        public bool bit52;

        /// <summary>
        /// This property and the ones after it only read or write their own backing field.
        /// </summary>
        public bool SintaksnaGreska
        {
            get => _SintaksnaGreska;
            set => _SintaksnaGreska = value;
        }

        public bool KodPrimljeneKomandeNijeIspravan
        {
            get => _KodPrimljeneKomandeNijeIspravan;
            set => _KodPrimljeneKomandeNijeIspravan = value;
        }

        public bool DatumIVremeNisuZadati
        {
            get => _DatumIVremeNisuZadati;
            set => _DatumIVremeNisuZadati = value;
        }

        public bool NijePovezanSaDisplejem
        {
            get => _NijePovezanSaDisplejem;
            set => _NijePovezanSaDisplejem = value;
        }

        public bool NeispravanMehanizam
        {
            get => _NeispravanMehanizam;
            set => _NeispravanMehanizam = value;
        }

        public bool OpstaGreska
        {
            get => _OpstaGreska;
            set => _OpstaGreska = value;
        }

        public bool VeciBrojZnakovaOdDozvoljenog
        {
            get => _VeciBrojZnakovaOdDozvoljenog;
            set => _VeciBrojZnakovaOdDozvoljenog = value;
        }

        public bool KomandaNijeDozvoljenauFiskModu
        {
            get => _KomandaNijeDozvoljenauFiskModu;
            set => _KomandaNijeDozvoljenauFiskModu = value;
        }

        public bool HitnoBrisanje
        {
            get => _HitnoBrisanje;
            set => _HitnoBrisanje = value;
        }

        /// <summary>
        /// The only numbered flag that has a property, named bit13 over _bit13.
        /// </summary>
        public bool bit13
        {
            get => _bit13;
            set => _bit13 = value;
        }

        public bool RAMUnisten
        {
            get => _RAMUnisten;
            set => _RAMUnisten = value;
        }

        public bool PoklopacOtvoren
        {
            get => _PoklopacOtvoren;
            set => _PoklopacOtvoren = value;
        }

        public bool NemaPapiraObeTreke
        {
            get => _NemaPapiraObeTreke;
            set => _NemaPapiraObeTreke = value;
        }

        public bool MaloPapiraObeTrake
        {
            get => _MaloPapiraObeTrake;
            set => _MaloPapiraObeTrake = value;
        }

        public bool NemePapiraKontrolnaTraka
        {
            get => _NemePapiraKontrolnaTraka;
            set => _NemePapiraKontrolnaTraka = value;
        }

        public bool OtvorenFiskalniIsecak
        {
            get => _OtvorenFiskalniIsecak;
            set => _OtvorenFiskalniIsecak = value;
        }

        public bool ParipPriKrajuKontrolnaTraka
        {
            get => _ParipPriKrajuKontrolnaTraka;
            set => _ParipPriKrajuKontrolnaTraka = value;
        }

        public bool OtvorenNefiskalniIsecak
        {
            get => _OtvorenNefiskalniIsecak;
            set => _OtvorenNefiskalniIsecak = value;
        }

        public bool DozvoljenoAutomatskoSecenje
        {
            get => _DozvoljenoAutomatskoSecenje;
            set => _DozvoljenoAutomatskoSecenje = value;
        }

        public bool ZadajeTransparentniDisplej
        {
            get => _ZadajeTransparentniDisplej;
            set => _ZadajeTransparentniDisplej = value;
        }

        public bool BrzinaPrenosaNaPortJeZadata
        {
            get => _BrzinaPrenosaNaPortJeZadata;
            set => _BrzinaPrenosaNaPortJeZadata = value;
        }

        public bool GreskaKodUpisaUFM
        {
            get => _GreskaKodUpisaUFM;
            set => _GreskaKodUpisaUFM = value;
        }

        public bool NePostojiModulFM
        {
            get => _NePostojiModulFM;
            set => _NePostojiModulFM = value;
        }

        public bool ImaManjeOd50MestaZaUpisUFM
        {
            get => _ImaManjeOd50MestaZaUpisUFM;
            set => _ImaManjeOd50MestaZaUpisUFM = value;
        }

        public bool FiskalnaMemorijeJePuna
        {
            get => _FiskalnaMemorijeJePuna;
            set => _FiskalnaMemorijeJePuna = value;
        }

        public bool GresakaFiskMemorije
        {
            get => _GresakaFiskMemorije;
            set => _GresakaFiskMemorije = value;
        }

        public bool FiskalnaMemorijaReadOnly
        {
            get => _FiskalnaMemorijaReadOnly;
            set => _FiskalnaMemorijaReadOnly = value;
        }

        public bool FiskalnaMemorijaFormatirana
        {
            get => _FiskalnaMemorijaFormatirana;
            set => _FiskalnaMemorijaFormatirana = value;
        }

        public bool StampacJeUFiskalnomRadu
        {
            get => _StampacJeUFiskalnomRadu;
            set => _StampacJeUFiskalnomRadu = value;
        }

        public bool ZadateSuPoreskeStope
        {
            get => _ZadateSuPoreskeStope;
            set => _ZadateSuPoreskeStope = value;
        }

        /// <summary>
        /// Last property; the public numbered fields are not mirrored by any property.
        /// </summary>
        public bool ProgramiraniJeSerBrojFM
        {
            get => _ProgramiraniJeSerBrojFM;
            set => _ProgramiraniJeSerBrojFM = value;
        }
    }
}
