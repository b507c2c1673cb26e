/*
 * Lets the user enter a new customer and saves it through the unit of work taken from the service
 * provider. On construction it proposes the next code among records with Bonitet 2 and binds a
 * PartnerViewModel to the designer's binding source, so the text boxes edit that object. Saving
 * commits pending edits and runs four validators. It then looks for an existing record with the
 * same PIB, unless the PIB is thirteen zeros, and then for one with the same code, before
 * inserting; the code chosen ends up in Partner. The checkbox switches the PIB between thirteen
 * zeros and empty.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZaltaRio.Data;
using Norvovik.Model;
using ZaltaRio.DataAccess;
using Microsoft.Extensions.DependencyInjection;

namespace ZaltaRio.Forme
{
        public partial class FormPartner : Form
        {
                /// <summary>
                /// Fetched once in InitNovi; the same instance serves the code query and, later,
                /// the duplicate lookups and the insert in btnSnimi_Click.
                /// </summary>
                private IKasaUow _uow;
                /// <summary>
                /// Set on save to the code of the matched or newly inserted record.
                /// </summary>
                public string Partner { get; set; }
                /// <summary>
                /// PIB used for an anonymous private person; the duplicate-PIB check skips exactly
                /// this string, so several records can carry it.
                /// </summary>
                private const string _pib13nula = "0000000000000";
                public FormPartner()
                {
                        InitializeComponent();
                        InitNovi();
                }

                private void InitNovi()
                {
                        
                        _uow = Servisi.ServiceProvider.GetRequiredService<IKasaUow>();
                        // Only Bonitet 2 records count; with none, Max yields null and the
                        // fallback code is used.
                        var maxsifra = _uow.Partneris.Where(x => x.Bonitet == 2).Max(x => x.Partner);
                        if (maxsifra == null)
                                maxsifra = "890001";
                        else
                        {
                                // A numeric maximum is incremented, e.g. "890041" becomes
                                // "890042"; a maximum that does not parse as int is proposed
                                // unchanged.
                                if ( int.TryParse(maxsifra,out int maks))
                                {
                                        maks++;
                                        maxsifra = maks.ToString();
                                }
                        }
                        // This entity only seeds the view model and is never inserted; save builds
                        // a new Partneri with the same Bonitet, Kupac and Tip.
                        Partneri partner = new()
                        {
                                Partner = maxsifra,
                                Bonitet = 2,
                                Kupac = true,
                                Tip=89,
                        };
                        Norvovik.Model.PartnerViewModel vm = new()
                        {
                                Pib = partner.Pib,
                                Partner = partner.Partner,
                                Mesto = partner.Mesto,
                                Ulica = partner.Ulica,
                                NazivFirme = partner.NazivFirme,
                        };
                        // A single object as DataSource becomes the Current item that the save and
                        // checkbox handlers read back.
                        partnerBindingSource.DataSource = vm;
                }



                private void FormPartner_Load(object sender, EventArgs e)
                {
                       
                }

                private void btnSnimi_Click(object sender, EventArgs e)
                {

                        // Pushes text box values still being edited into the view model before
                        // anything reads it.
                        partnerBindingSource.EndEdit();
                        // The && chain short-circuits, so after the first failing check the later
                        // validators do not run and their error icons are not refreshed.
                        if (!(ValidatePib() && ValidateMesto() && ValidateNaziv() && ValidatePartner()))
                        {
                                MessageBox.Show("Neispravan unos", "Greška");
                                return;
                        }

                        // If Current is not a PartnerViewModel the cast gives null, nothing is
                        // saved and the dialog stays open.
                        var vm = partnerBindingSource.Current as PartnerViewModel;
                        if (vm != null)
                        {
                                // Lookups below run in memory over this snapshot of the list.
                                var partneri = _uow.PartneriBindingList.ToList();
                                // Only the exact thirteen-zero string skips the PIB check; any
                                // other value, including null, is compared against existing PIBs.
                                if (!(vm.Pib?.Length == 13 && vm.Pib.Equals(_pib13nula)))
                                {
                                        var postojeci = partneri.FirstOrDefault(x => x.Pib == vm.Pib);
                                        if (postojeci != null)
                                        {

                                                // A PIB match is not treated as a failure: the
                                                // existing customer's code is returned and the
                                                // dialog closes with OK, so no new record is
                                                // created.
                                                MessageBox.Show($"Postoji kupac sa PIB-om {postojeci.Pib} kupac: {postojeci.NazivFirme} šifra: { postojeci.Partner}", "Grešk  kod unosa", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                Partner = postojeci.Partner;
                                                DialogResult = DialogResult.OK;
                                                return;
                                        }
                                }

                                // A matching code sets Partner but leaves DialogResult untouched,
                                // so the dialog stays open for the user to change the code.
                                var postojeciPartner = partneri.FirstOrDefault(x => x.Partner == vm.Partner);
                                if (postojeciPartner != null)
                                {
                                        MessageBox.Show($"Postoji kupac sa Šifrom {postojeciPartner.Partner} kupac: {postojeciPartner.NazivFirme}", "Greška kod unosa", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        Partner = postojeciPartner.Partner;
                                        return;
                                }

                                // Bonitet 2 puts the new record among those InitNovi's Max query
                                // considers next time.
                                var noviPArtner = new Partneri
                                {
                                        Partner = vm.Partner,
                                        NazivFirme = vm.NazivFirme,
                                        Mesto = vm.Mesto,
                                        Ulica = vm.Ulica,
                                        Pib = vm.Pib,
                                        Bonitet = 2,
                                        Kupac = true,
                                        Tip = 89

                                };
                                // Insert and SaveChanges come before Partner and DialogResult are
                                // set; if either call throws, both stay unchanged.
                                _uow.PartneriInsert(noviPArtner);
                                _uow.SaveChanges();
                                Partner = noviPArtner.Partner;
                                DialogResult = DialogResult.OK;
                        }
                }

                private void chkAnonimni_CheckedChanged(object sender, EventArgs e)
                {
                        var current = partnerBindingSource.Current as PartnerViewModel;

                        // Model and text box are both written so they agree before EndEdit commits
                        // the binding.
                        if (chkAnonimni.Checked)
                        {
                                string pibnula= _pib13nula;
                                current.Pib = pibnula;
                                pibTextBox.Text = pibnula;
                                partnerBindingSource.EndEdit();
                                // Focusing the PIB box means leaving it raises Validating and
                                // refreshes its error icon.
                                pibTextBox.Focus();

                        }
                        else
                        {
                                pibTextBox.Text = "";
                                current.Pib = "";
                                partnerBindingSource.EndEdit();
                                pibTextBox.Focus();
                        }
                }

                private void pibTextBox_Validating(object sender, CancelEventArgs e)
                {
                        // e.Cancel is never set, so focus may leave an invalid box; only the error
                        // icon marks it.
                        ValidatePib();
                }

                /// <summary>
                /// Empty text fails at once; otherwise length must be 8 to 13 characters, with no
                /// digit check. Thirteen zeros passes; "1234567" fails the minimum.
                /// </summary>
                private bool ValidatePib()
                {
                        bool valid = true;
                        string pib = pibTextBox.Text;
                        if (string.IsNullOrEmpty(pib))
                        {
                                errorProvider1.SetError(pibTextBox, "PIB se mora uneti");
                                valid = false;
                                return valid;
                        }


                        // The else-if means only one length message is shown at a time.
                        if (pib.Length > 13)
                        {
                               valid=  false;
                                errorProvider1.SetError(pibTextBox, "Neispravna dužina PIB-a max 13 brojeva");
                        }
                        else if (pib.Length < 8)
                        {
                                valid = false;
                                errorProvider1.SetError(pibTextBox, "Neispravna dužina PIB-a min 8 brojeva");
                        }



                        if (valid)
                        {
                                // An empty message removes the error icon set by an earlier failed
                                // check.
                                errorProvider1.SetError(pibTextBox, "");
                        }

                        return valid;
                }

                /// <summary>
                /// No early return here: empty text has length 0, so only the required message
                /// applies. The 60-character limit is below the box's MaxLength of 100, so typed
                /// names of 61 to 100 characters fail.
                /// </summary>
                private bool ValidateNaziv()
                {
                        bool valid = true;
                        string naziv = nazivTextBox.Text;
                        if (string.IsNullOrEmpty(naziv))
                        {
                                errorProvider1.SetError(nazivTextBox, "Naziv se mora uneti");
                                valid = false;
                               
                        }

                        if (naziv.Length > 60)
                        {
                                valid = false;
                                errorProvider1.SetError(nazivTextBox, "Neispravna dužina naziva max 60 slova");
                        }


                        if (valid)
                        {
                                errorProvider1.SetError(nazivTextBox, "");
                        }

                        return valid;
                }

                /// <summary>
                /// Code must be 4 to 8 characters; the fallback "890001" has 6 and passes.
                /// </summary>
                private bool ValidatePartner()
                {
                        bool valid = true;
                        string partner = partnerTextBox.Text;
                        if (string.IsNullOrEmpty(partner))
                        {
                                errorProvider1.SetError(partnerTextBox, "Šifra se mora uneti");
                                valid = false;
                                return valid;
                        }

                        if (partner.Length > 8)
                        {
                                valid = false;
                                errorProvider1.SetError(partnerTextBox, "Neispravna dužina šifre max 8 brojeva");
                        }

                        // An empty code returned earlier, so at most one of the two length checks
                        // can fail.
                        if (partner.Length < 4)
                        {
                                valid = false;
                                errorProvider1.SetError(partnerTextBox, "Neispravna dužina šifre min 4 znaka");
                        }


                        if (valid)
                        {
                                errorProvider1.SetError(partnerTextBox, "");
                        }

                        return valid;
                }

                /// <summary>
                /// The 20-character limit equals the box's MaxLength, so only text set through
                /// binding or code can reach the length error.
                /// </summary>
                private bool ValidateMesto()
                {
                        bool valid = true;
                        string mesto = mestoTextBox.Text;
                        if (string.IsNullOrEmpty(mesto))
                        {
                                errorProvider1.SetError(mestoTextBox, "Mjesto se mora uneti");
                                valid = false;

                        }

                        if (mesto.Length > 20)
                        {
                                valid = false;
                                errorProvider1.SetError(mestoTextBox, "Neispravna dužina Mjesta max 20 slova");
                        }


                        if (valid)
                        {
                                errorProvider1.SetError(mestoTextBox, "");
                        }

                        return valid;
                }

                private void pibTextBox_TextChanged(object sender, EventArgs e)
                {

                }

                private void nazivTextBox_Validating(object sender, CancelEventArgs e)
                {
                        // Shows or clears the name error when focus leaves the box; like the PIB
                        // handler it never cancels.
                        ValidateNaziv();
                }

                private void mestoTextBox_Validating(object sender, CancelEventArgs e)
                {
                       // Same pattern for the place field.
                       ValidateMesto();
                }
        }
}
