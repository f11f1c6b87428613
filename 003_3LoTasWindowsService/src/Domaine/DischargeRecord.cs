/*
 * Turns one fixed-width RSA text line into a DischargeRecord by reading fields at fixed zero-based
 * character offsets with Substring, then deriving flags and semicolon-joined lists from the
 * variable-length zones that follow the header. Each parser reads the header first, because counts
 * read there (RUMs, associated diagnoses, procedures and two supplement counts) decide where the
 * RUM blocks, the DAS codes and the 24-character procedure entries begin. The zones are then
 * walked in that order: RUM blocks, DAS codes, procedure entries, and finally a RUM-level
 * diagnosis scan that runs only when the DAS scan found nothing. The four parsers that take a
 * FINESS value return null when the FINESS kept on the record differs from it, and two of them
 * also return null early when the line's RSA index is not in a supplied list or Hashtable. The
 * single-argument parser uses a shorter layout with 60-character RUM blocks and applies no filter.
 */
using QUATEVIA.UtilsLoTas;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Quatevia.Lotas.Domaine
{
    /// <summary>
    /// Entité de type RSA - fournit les informations administratives relatives aux R.U.M. (RAPIDE)
    /// </summary>
    public class DischargeRecord
    {

        /// <summary>
        /// Date  sortie : date de sortie du M.C.O.
        /// </summary>
        public string DateSortie { get; set; }

        /// <summary>
        /// Date d'entrée : date d’entrée dans le M.C.O.
        /// </summary>
        public string DateEntree { get; set; }

        /// <summary>
        /// N° de RSS : numéro séquentiel du R.S.S. au sein du groupe RSA
        /// </summary>
        public string NumeroRSS { get; set; }

        /// <summary>
        /// N° administratif : numéro de séjour attribué par l’établissement
        /// </summary>
        public string NumeroAdministratif { get; set; }

        /// <summary>
        /// N°IPP : identifiant permanent du patient
        /// </summary>
        public string NumeroIPP { get; set; }

        /// <summary>
        /// Nombre de TAS
        /// </summary>
        public int TasCount { get; set; }

        /// <summary>
        /// Index RSA : numéro séquentiel du R.S.A. au sein du fichier GENRSA
        /// </summary>
        public int IndexRSA { get; set; }

        /// <summary>
        /// GHM GenRSA : GHM initial renseigné par GENRSA
        /// </summary>
        public string GhmGenrsa { get; set; }

        /// <summary>
        /// FINESS géographique de l'établissement
        /// </summary>
        public string FinessGeo { get; set; }

        /// <summary>
        /// Age année : âge du patient en nombre d’années
        /// </summary>
        public int AgeEnAnnee { get; set; }

        /// <summary>
        /// Age jour : âge du patient en nombre de jours
        /// </summary>
        public int AgeEnJour { get; set; }

        /// <summary>
        /// Mois sortie : mois de sortie du M.C.O.
        /// </summary>
        public int MoisSortie { get; set; }

        /// <summary>
        /// Année  sortie : année de sortie du M.C.O.
        /// </summary>
        public int AnneeSortie { get; set; }

        /// <summary>
        /// Mode d’entrée : mode d’entrée dans le M.C.O.
        /// </summary>
        public string ModeEntree { get; set; }

        /// <summary>
        /// Provenance : mode de provenance ou origine du patient
        /// </summary>
        public string Provenance { get; set; }

        /// <summary>
        /// Mode de sortie : mode de sortie du M.C.O.
        /// </summary>
        public string ModeSortie { get; set; }

        /// <summary>
        /// Type  séjour :  type de séjour
        /// </summary>
        public string TypeSejour { get; set; }

        /// <summary>
        /// Durée du séjour
        /// </summary>
        public int DureeSejour { get; set; }

        /// <summary>
        /// Code du diagnostic principal (DP)
        /// </summary>
        public string PrincipalDiagnosis { get; set; }

        /// <summary>
        /// Nombre d'actes
        /// </summary>
        public int NbActes { get; set; }

        /// <summary>
        /// Sexe : sexe du patient (M = masculin, F = féminin)
        /// </summary>
        public string Sexe { get; set; }

        /// <summary>
        /// Séjour multirum
        /// </summary>
        public bool SejourMultirum { get; set; }

        /// <summary>
        /// Destination du patient lors de sa sortie
        /// </summary>
        public string Destination { get; set; }

        /// <summary>
        /// Backing field for IsDeceasedAtDischarge. The getter overwrites it on every read, so it
        /// only holds the last value computed or set.
        /// </summary>
        private bool isDeceasedAtDischarge;

        /// <summary>
        /// True ssi ModeSortie = Décès
        /// </summary>
        public bool IsDeceasedAtDischarge
        {
            // Recomputed on each read by comparing ModeSortie with resource string 42 from
            // TextResources, so the result always follows the current ModeSortie.
            get
            {
                isDeceasedAtDischarge = ModeSortie == TextResources.Strings.Get(42);
                return isDeceasedAtDischarge;
            }
            // A value assigned here lasts only until the next read, when the getter replaces it
            // from ModeSortie. Setting it never changes ModeSortie itself.
            set
            {
                isDeceasedAtDischarge = value;
            }
        }

        /// <summary>
        /// Liste CCAM
        /// </summary>
        public string ListCCAM { get; set; }

        /// <summary>
        /// Activité MCO
        /// </summary>
        public string ActiviteMco { get; set; }

        /// <summary>
        /// GHM GenRSA commençant par 28Z27Z
        /// </summary>
        public bool MatPrem2j { get; set; }

        /// <summary>
        /// UM de type U151 parmi les deux premiers RUM
        /// </summary>
        public bool ReaPrem2j { get; set; }

        /// <summary>
        /// UM de type U152 parmi les deux premiers RUM
        /// </summary>
        public bool SiPrem2j { get; set; }

        /// <summary>
        /// UM de type U153 parmi les deux premiers RUM
        /// </summary>
        public bool SpPrem2j { get; set; }

        /// <summary>
        /// UM de type U154 parmi les deux premiers RUM
        /// </summary>
        public bool ScPrem2j { get; set; }

        /// <summary>
        /// UM de type U156 parmi les deux premiers RUM
        /// </summary>
        public bool ZsPrem2j { get; set; }

        /// <summary>
        /// Type Tas : type ou fonction du RUM
        /// </summary>
        public string TypeTas { get; set; }

        /// <summary>
        /// Code du diagnostic relié (DR)
        /// </summary>
        public string RelatedDiagnosis { get; set; }

        /// <summary>
        /// Diagnostic relié s'il commence par R, vide sinon
        /// </summary>
        public string DrOBE { get; set; }

        /// <summary>
        /// Nombre de suppléments NN1
        /// </summary>
        public int SupplementNn1Count { get; set; }

        /// <summary>
        /// Nombre de suppléments NN2
        /// </summary>
        public int SupplementNn2Count { get; set; }

        /// <summary>
        /// Nombre de suppléments NN3
        /// </summary>
        public int SupplementNn3Count { get; set; }

        /// <summary>
        /// Nombre de suppléments REP
        /// </summary>
        public int SupplementRepCount { get; set; }

        /// <summary>
        /// Lit identifié soins palliatifs
        /// </summary>
        public int LitSoinsPalliatifs { get; set; }

        /// <summary>
        /// Top UHCD (Unité d’Hospitalisation de Courte Durée)
        /// </summary>
        public bool IsShortStayUnit { get; set; }

        /// <summary>
        /// Séjour avec un diagnostic associé commençant par O80
        /// </summary>
        public bool SejourAccouch { get; set; }

        /// <summary>
        /// Séjour avec un diagnostic commençant par O04 ou Z350
        /// </summary>
        public bool SejourHPP { get; set; }

        /// <summary>
        /// Séjour avec un acte dont le code se termine par 001
        /// </summary>
        public bool SejourAnesth { get; set; }

        /// <summary>
        /// Séjour avec un acte de la liste TMPA011, REA034, REP001
        /// </summary>
        public bool SejourRcp { get; set; }

        /// <summary>
        /// Numéro de séjour
        /// </summary>
        public string NumSej { get; set; }

        /// <summary>
        /// UM :  nombre d’UM au sein du RSA
        /// </summary>
        public int NbRum { get; set; }

        /// <summary>
        /// Nombre de séances
        /// </summary>
        public int NbSeances { get; set; }

        /// <summary>
        /// Type UM :  type d’UM
        /// </summary>
        public string TypeUm { get; set; }

        /// <summary>
        /// Quatrième caractère du type d'UM égal à M
        /// </summary>
        public bool TypeUm1erP { get; set; }

        /// <summary>
        /// Diagnostics principaux des RUM
        /// </summary>
        public string RumPrincipalDiagnoses { get; set; }

        /// <summary>
        /// Diagnostics reliés des RUM
        /// </summary>
        public string RumRelatedDiagnoses { get; set; }

        /// <summary>
        /// Utilisation de la TRS
        /// </summary>
        public bool HasTrsProcedure { get; set; }

        /// <summary>
        /// Présence d'un acte EBLA003, GLQE003 ou GLQP003
        /// </summary>
        public bool HasIraProcedure { get; set; }

        /// <summary>
        /// Diagnostic Associé : liste de Diagnostics Associés
        /// </summary>
        public string ListDas { get; set; }

        /// <summary>
        /// Liste du DR et des diagnostics associés commençant par R
        /// </summary>
        public string ListDasOBE { get; set; }

        /// <summary>
        /// Top admission dans une maison de naissance
        /// </summary>
        public bool TopAdmissionMaisondeNaissance { get; set; }

        /// <summary>
        /// Top radiothérapie paritelle avec administration d’Avastin
        /// </summary>
        public bool TopRadiationPartielleAvastin { get; set; }

        /// <summary>
        /// Top radiothérapie paritelle avec administration Alimta
        /// </summary>
        public bool TopRadiationPartielleAlimta { get; set; }

        /// <summary>
        /// Top GHS minore
        /// </summary>
        public bool TopGHSMinore { get; set; }

        /// <summary>
        /// Type de génération automatique du RSA
        /// </summary>
        public int TypeDeGenerationAutomatiqueDuRSA { get; set; }

        /// <summary>
        /// GHS si non prise en compte de l’innovation
        /// </summary>
        public string GHSSiNonPriseEnCompteDeInnovation { get; set; }

        /// <summary>
        /// Nombre d’IVG antérieures
        /// </summary>
        public int NombreIVGAnterieures { get; set; }

        /// <summary>
        /// Année IVG Prédécente
        /// </summary>
        public int AnneeIVGPrécédente { get; set; }

        /// <summary>
        /// N° Séquentiel RUM Ayant Fourni le DP
        /// </summary>
        public int NSequentielRUMAyantFourniLeDP { get; set; }

        /// <summary>
        /// Actes CCAM repérés, séparés par ;
        /// </summary>
        public string ActeCCAM { get; set; }

        /// <summary>
        /// Type acte
        /// </summary>
        public List<String> TypeActe { get; set; }

        /// <summary>
        /// Constructeur
        /// </summary>
        public DischargeRecord()
        {
        }

        /// <summary>
        /// Constructeur statique depuis une ligne de RSA226
        /// </summary>
        /// <param name="sFinessGeo"></param>
        /// <param name="ligneRSA"></param>
        /// <returns></returns>
        public static DischargeRecord ParseLigneRSA(String sFinessGeo, string ligneRSA)
        {
            // Parses the 247-offset layout and keeps the record only when the first RUM's FINESS
            // equals sFinessGeo. Header fields are read before any zone offset is computed because
            // nbRum, nbDas and the two supplement counts size the zones. The catch only rethrows
            // with throw;, which keeps the original stack trace. An ArgumentOutOfRangeException
            // from a Substring past the end of a short line therefore reaches the caller
            // unchanged.
            try
            {
                // Base of the variable part of the line. Each RUM block starts at this value
                // shifted by 7 characters per nbIndiceSupREP and 2 per nbSupReaForfaitaire. The
                // DAS zone and the procedure zone follow the RUM blocks, so every zone offset
                // below builds on this number.
                int ixTypeUM = 247;// 247
                //on  parse et on charge les données ------------------------------------------------------
                DischargeRecord monRSA = new DischargeRecord();

                // IndexRSA comes from the 10 characters at offset 12. VerifRsaDansList compares
                // records on this number, and the two index-filtered parsers test the same field
                // against their collections.
                monRSA.IndexRSA = UtilsLoTas.ConvertInteger(ligneRSA.Substring(12, 10), 0);
                // Upper-cased here, so the later StartsWith("28Z27Z") test for MatPrem2j accepts
                // the code in either case.
                monRSA.GhmGenrsa = ligneRSA.Substring(41, 6).ToUpper();
                // nbRum drives the RUM loop and the size of the RUM zone at 61 characters per RUM.
                // It therefore also sets where the DAS and procedure zones start, and a wrong
                // count shifts every later read.
                int nbRum = UtilsLoTas.ConvertInteger(ligneRSA.Substring(50, 2), 0);
                monRSA.NbRum = nbRum;
                monRSA.AgeEnAnnee = UtilsLoTas.ConvertInteger(ligneRSA.Substring(52, 3), 0);
                monRSA.AgeEnJour = UtilsLoTas.ConvertInteger(ligneRSA.Substring(55, 3), 0);
                // Only the character "1" gives "M". Any other character, including a blank, gives
                // "F".
                monRSA.Sexe = ligneRSA.Substring(58, 1) == "1" ? "M" : "F";
                monRSA.ModeEntree = ligneRSA.Substring(59, 1);
                monRSA.Provenance = ligneRSA.Substring(60, 1);
                // The second argument to ConvertInteger differs by field: 13 and 2050 for the
                // discharge month and year, 1 for NbSeances, 2 for LitSoinsPalliatifs, and 0
                // elsewhere. Keep these values if the offsets change.
                monRSA.MoisSortie = UtilsLoTas.ConvertInteger(ligneRSA.Substring(61, 2), 13);
                monRSA.AnneeSortie = UtilsLoTas.ConvertInteger(ligneRSA.Substring(63, 4), 2050);
                monRSA.ModeSortie = ligneRSA.Substring(67, 1);
                monRSA.Destination = ligneRSA.Substring(68, 1);
                monRSA.TypeSejour = ligneRSA.Substring(69, 1).ToUpper();
                monRSA.DureeSejour = UtilsLoTas.ConvertInteger(ligneRSA.Substring(70, 4), 0);
                monRSA.NbSeances = UtilsLoTas.ConvertInteger(ligneRSA.Substring(93, 2), 1);
                // Each top flag is true only for the exact character "1". A blank or any other
                // digit gives false.
                monRSA.TopAdmissionMaisondeNaissance = ligneRSA.Substring(107, 1) == "1" ? true : false; // 107 à 108
                monRSA.TopRadiationPartielleAvastin = ligneRSA.Substring(108, 1) == "1" ? true : false; // 108 à 109
                monRSA.TopGHSMinore = ligneRSA.Substring(111, 1) == "1" ? true : false; // 111 à 112
                // nbSupReaForfaitaire and nbIndiceSupREP are not stored on the record. They only
                // shift the RUM blocks and everything after them, by 2 and 7 characters per unit.
                // With both at 0, the first RUM block starts at offset 247.
                int nbSupReaForfaitaire = UtilsLoTas.ConvertInteger(ligneRSA.Substring(113, 1), 0);
                int nbIndiceSupREP = UtilsLoTas.ConvertInteger(ligneRSA.Substring(135, 1), 0); // decallage 2
                monRSA.TypeDeGenerationAutomatiqueDuRSA = UtilsLoTas.ConvertInteger(ligneRSA.Substring(137, 1), 0);
                // Kept as the raw 4 characters, with no trimming or conversion.
                monRSA.GHSSiNonPriseEnCompteDeInnovation = ligneRSA.Substring(138, 4);
                monRSA.SupplementNn1Count = UtilsLoTas.ConvertInteger(ligneRSA.Substring(166, 3), 0);
                monRSA.SupplementNn2Count = UtilsLoTas.ConvertInteger(ligneRSA.Substring(169, 3), 0);
                monRSA.SupplementNn3Count = UtilsLoTas.ConvertInteger(ligneRSA.Substring(172, 3), 0);
                monRSA.SupplementRepCount = UtilsLoTas.ConvertInteger(ligneRSA.Substring(175, 3), 0);
                monRSA.LitSoinsPalliatifs = UtilsLoTas.ConvertInteger(ligneRSA.Substring(178, 1), 2); // 178 à 179 en RAPIDE
                // Stored as read. This parser does not use it to choose a RUM, whereas
                // ParseLigneRSADPA and the two filtered parsers subtract 1 from the same field to
                // get a zero-based RUM index.
                monRSA.NSequentielRUMAyantFourniLeDP = UtilsLoTas.ConvertInteger(ligneRSA.Substring(209, 2), 0); // Link entre 209 à 211
                // Principal and related diagnoses are 6-character codes, upper-cased, with any
                // padding inside the field kept.
                monRSA.PrincipalDiagnosis = ligneRSA.Substring(211, 6).ToUpper();
                monRSA.RelatedDiagnosis = ligneRSA.Substring(217, 6).ToUpper();// 217 à 223 en RAPIDE
                // The R test runs on the upper-cased code, but DrOBE keeps the raw substring, so a
                // code starting with lower-case r is stored in its original case. DrOBE is the
                // empty string when the related diagnosis does not start with R.
                monRSA.DrOBE = ligneRSA.Substring(217, 6).ToUpper().StartsWith("R") ? ligneRSA.Substring(217, 6) : "";// 217 à 223 en RAPIDE
                // nbDas sizes both DAS loops and the 6-character-per-code DAS zone, so it also
                // moves the start of the procedure zone.
                int nbDas = UtilsLoTas.ConvertInteger(ligneRSA.Substring(223, 4), 0); // 223 à 227 en RAPIDE
                // NbActes sets how many 24-character procedure entries are read from debutActes
                // onward.
                monRSA.NbActes = UtilsLoTas.ConvertInteger(ligneRSA.Substring(227, 5), 0); // 227 à 232 en RAPIDE
                // Seeds ListDasOBE with the related diagnosis and a ';' when that diagnosis starts
                // with R. Matching DAS codes are appended later, so the related diagnosis is
                // always first in the list.
                monRSA.ListDasOBE = monRSA.DrOBE != string.Empty ? monRSA.DrOBE + ";" : "";

                // Running total of each RUM's 4-character day field. It is added after that RUM's
                // flag checks and decides whether the second RUM still counts for the five Prem2j
                // flags.
                int nbJoursCumules = 0;

                monRSA.MatPrem2j = monRSA.GhmGenrsa.StartsWith("28Z27Z");
                // False for a single RUM and also for a RUM count of 0.
                monRSA.SejourMultirum = monRSA.NbRum > 1;
                // The five Prem2j flags start false and can only be OR-ed to true inside the RUM
                // loop.
                monRSA.ReaPrem2j = false;
                monRSA.SiPrem2j = false;
                monRSA.SpPrem2j = false;
                monRSA.ScPrem2j = false;
                monRSA.ZsPrem2j = false;
                // ListDas, SejourAnesth and SejourRcp are reset before their loops append to them
                // or latch them. RumRelatedDiagnoses and TypeUm start as null and are built by
                // string concatenation, which treats null as empty.
                monRSA.ListDas = string.Empty;
                monRSA.SejourAnesth = false;
                monRSA.SejourRcp = false;

                // Width of one RUM block in this layout.
                int increUM = 61;
                // debutActes is the end of the DAS zone plus 3 characters. For example, nbRum 2,
                // nbIndiceSupREP 1, nbSupReaForfaitaire 1 and nbDas 3 give 122 + 7 + 2 + 18 + 247
                // + 3 = 399.
                int debutActes = nbRum * increUM + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + nbDas * 6 + ixTypeUM + 3;
                // debutDas is the end of the RUM zone. With the same numbers it is 247 + 2 + 7 +
                // 122 = 378, so the three DAS codes cover 378 to 395 and the procedure entries
                // start at 399.
                int debutDas = ixTypeUM + nbSupReaForfaitaire * 2 + nbIndiceSupREP * 7 + nbRum * increUM;

                monRSA.RumPrincipalDiagnoses = string.Empty;
                // Each RUM block sits at base + i * 61, where base = 247 + nbIndiceSupREP * 7 +
                // nbSupReaForfaitaire * 2. Within a block, the code reads the 9-character FINESS
                // at +5, the DP at +15, the DR at +21, the day count at +36, and two 4-character
                // UM types at +41 and +51.
                for (int i = 0; i < monRSA.NbRum; i++)
                {
                    // Every RUM's DP and DR are appended with a ';' whatever its FINESS. These
                    // lists therefore cover the whole stay and not only the RUMs of sFinessGeo.
                    monRSA.RumPrincipalDiagnoses = monRSA.RumPrincipalDiagnoses + ligneRSA.Substring(ixTypeUM + 15 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 6) + ";";
                    monRSA.RumRelatedDiagnoses = monRSA.RumRelatedDiagnoses + ligneRSA.Substring(ixTypeUM + 21 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 6) + ";";
                    // Two UM type codes are appended per RUM, so after RUM i TypeUm holds 2*(i+1)
                    // codes. Characters 0 to 3 are always RUM 0's first code.
                    monRSA.TypeUm = monRSA.TypeUm + ligneRSA.Substring(ixTypeUM + 41 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 4) + ";";
                    monRSA.TypeUm = monRSA.TypeUm + ligneRSA.Substring(ixTypeUM + 51 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 4) + ";";
                    // Only RUMs 0 and 1 can set the flags, and RUM 1 only when RUM 0's day count
                    // is below 2. For example, if RUM 0 has a day count of 1 and type U151 and RUM
                    // 1 has U152, both ReaPrem2j and SiPrem2j end true. If RUM 0 has a day count
                    // of 3, only RUM 0's codes are tested.
                    if (nbJoursCumules < 2 && i < 2)
                    {
                        // Contains runs on the whole TypeUm built so far, so at RUM 1 it also sees
                        // RUM 0's codes. Because the codes are 4 characters long and separated by
                        // ';', a match means one whole code equals the target. The OR keeps a true
                        // value found at RUM 0.
                        monRSA.ReaPrem2j = monRSA.ReaPrem2j || monRSA.TypeUm.Contains("U151");
                        monRSA.SiPrem2j = monRSA.SiPrem2j || monRSA.TypeUm.Contains("U152");
                        monRSA.SpPrem2j = monRSA.SpPrem2j || monRSA.TypeUm.Contains("U153");
                        monRSA.ScPrem2j = monRSA.ScPrem2j || monRSA.TypeUm.Contains("U154");
                        monRSA.ZsPrem2j = monRSA.ZsPrem2j || monRSA.TypeUm.Contains("U156");
                    }
                    // Added after the flag check, so the total is always 0 at RUM 0 and the first
                    // RUM always qualifies.
                    nbJoursCumules = nbJoursCumules + UtilsLoTas.ConvertInteger(ligneRSA.Substring(ixTypeUM + 36 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 4), 0);
                    // FinessGeo is set only from RUM 0, and only when its 9-character FINESS
                    // equals sFinessGeo. Otherwise it stays null and the final guard returns null,
                    // even if a later RUM carries sFinessGeo.
                    if (i == 0 && ligneRSA.Substring(ixTypeUM + 5 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 9) == sFinessGeo)
                    {
                        monRSA.FinessGeo = ligneRSA.Substring(ixTypeUM + 5 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 9);
                        // Reads the fourth character of TypeUm, which is the fourth character of
                        // RUM 0's first UM type.
                        monRSA.TypeUm1erP = (monRSA.TypeUm.Substring(3, 1) == "M" ? true : false);
                        // At i == 0 TypeUm holds only RUM 0's two type codes, so this is true when
                        // either code is U156.
                        monRSA.IsShortStayUnit = (monRSA.TypeUm.Contains("U156") ? true : false);
                    }
                }

                // DAS codes are read from the zone just after the RUM blocks, at the same
                // positions as debutDas + i * 6, and joined with ';'. Codes starting with R
                // (tested upper-cased) are also appended to ListDasOBE after the related
                // diagnosis.
                for (int i = 0; i < nbDas; i++)
                {
                    monRSA.ListDas = monRSA.ListDas + ligneRSA.Substring(ixTypeUM + nbRum * increUM + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 6, 6) + ";";
                    if (ligneRSA.Substring(ixTypeUM + nbRum * increUM + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 6, 6).ToUpper().StartsWith("R"))
                    {
                        monRSA.ListDasOBE = monRSA.ListDasOBE + ligneRSA.Substring(ixTypeUM + nbRum * increUM + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 6, 6) + ";";
                    }
                }

                // SejourAccouch becomes true at the first DAS starting with O80, and the loop
                // stops there. With nbDas 0 it keeps its default of false. This test is
                // case-sensitive, unlike the R test above.
                for (int i = 0; i < nbDas; i++)
                {
                    monRSA.SejourAccouch = ligneRSA.Substring(debutDas + i * 6, 6).StartsWith("O80");
                    if (monRSA.SejourAccouch) break;
                }

                // Same scan for codes starting with O04 or Z350. A false result is checked again
                // later against the RUM diagnoses.
                for (int i = 0; i < nbDas; i++)
                {
                    monRSA.SejourHPP = ligneRSA.Substring(debutDas + i * 6, 6).StartsWith("O04") || ligneRSA.Substring(debutDas + i * 6, 6).StartsWith("Z350");
                    if (monRSA.SejourHPP) break;
                }

                // Each procedure entry is 24 characters long. The first 11 go into ListCCAM, the
                // first 8 (trimmed) into the RCP test, and the first 7 into TypeActe.
                monRSA.ListCCAM = string.Empty;
                for (int i = 0; i < monRSA.NbActes; i++)
                {
                    monRSA.ListCCAM = monRSA.ListCCAM + ligneRSA.Substring(debutActes + i * 24, 11) + ";";
                    // Latches SejourAnesth when the last three of the eleven characters are 001.
                    // Once it is true, the test is skipped for later entries.
                    if (!monRSA.SejourAnesth && ligneRSA.Substring(debutActes + i * 24, 11).EndsWith("001"))
                    {
                        monRSA.SejourAnesth = true;
                    }
                    // A substring search in the run-together text "TMPA011REA034REP001", not a
                    // lookup in a list. The trimmed 8-character field matches wherever it occurs
                    // inside that text.
                    if (!monRSA.SejourRcp && "TMPA011REA034REP001".Contains(ligneRSA.Substring(debutActes + i * 24, 8).Trim()))
                    {
                        monRSA.SejourRcp = true;
                    }
                }
                monRSA.HasTrsProcedure = false;
                // Searches the joined ListCCAM text, so a code is found in any 11-character field
                // that contains it. GLQE003 sets both HasTrsProcedure and HasIraProcedure.
                if (monRSA.ListCCAM.Contains("GLQE003") || monRSA.ListCCAM.Contains("GLQE005") || monRSA.ListCCAM.Contains("GLQE006"))
                {
                    monRSA.HasTrsProcedure = true;
                }

                // Reset to false before its test, like HasTrsProcedure, so each flag depends only
                // on this line's procedures.
                monRSA.HasIraProcedure = false;
                if (monRSA.ListCCAM.Contains("EBLA003") || monRSA.ListCCAM.Contains("GLQE003") || monRSA.ListCCAM.Contains("GLQP003"))
                {
                    monRSA.HasIraProcedure = true;
                }

                // Holds one upper-cased 7-character code per procedure, in entry order and with
                // duplicates kept. A Tools code matches below only when it is exactly equal to one
                // of these strings.
                monRSA.TypeActe = new List<string>();
                for (int i = 0; i < monRSA.NbActes; i++)
                {
                    monRSA.TypeActe.Add(ligneRSA.Substring(debutActes + i * 24, 7).ToUpper());
                }

                // ActeCCAM lists the Tools codes found, each once and followed by ';', in the
                // fixed order of these tests rather than the order on the line. This first test
                // assigns instead of appending, which gives the same result because ActeCCAM is
                // still null here. When none of the codes is present, ActeCCAM stays null, not
                // empty.
                if (monRSA.TypeActe.Contains(Tools.CodeActeMa009))
                {
                    monRSA.ActeCCAM = Tools.CodeActeMa009 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeMc007))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeMc007 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeA001))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeA001 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeC003))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeC003 + ";";
                }
                // Like every test in this chain, this one is independent of the others, so several
                // codes can be appended for one stay.
                if (monRSA.TypeActe.Contains(Tools.CodeActeFa011))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeFa011 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeFc018))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeFc018 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeFa001))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeFa001 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeFc004))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeFc004 + ";";
                }
                // A code that appears several times in TypeActe is still written only once,
                // because each test only checks presence.
                if (monRSA.TypeActe.Contains(Tools.CodeActeGa009))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeGa009 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeGc027))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeGc027 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeMa010))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeMa010 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeMc006))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeMc006 + ";";
                }
                // Runs only when no DAS matched. Each RUM block is scanned for O04 or Z350 in two
                // 6-character fields, at +14 and +20 from the block start, and the loop stops at
                // the first match.
                if (!monRSA.SejourHPP)
                {
                    // With both supplement counts at 0, ixDiag is 261, which is the +14 field of
                    // RUM 0. Adding 61 gives 322 for RUM 1.
                    int ixDiag = ixTypeUM + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + 14;
                    for (int i = 0; i < nbRum; i++)
                    {
                        // 14 à 27 en RAPIDE
                        monRSA.SejourHPP = ligneRSA.Substring(ixDiag + i * increUM, 6).StartsWith("O04") || ligneRSA.Substring(ixDiag + i * increUM, 6).StartsWith("Z350") ||
                            ligneRSA.Substring(ixDiag + 6 + i * increUM, 6).StartsWith("O04") || ligneRSA.Substring(ixDiag + 6 + i * increUM, 6).StartsWith("Z350");
                        // The break keeps the true value. Without it, a later RUM with no match
                        // would reset SejourHPP to false.
                        if (monRSA.SejourHPP) break;
                    }
                }

                // garde : on retourne le RSA si c'est le bon FinessGeo sinon on retourne null
                if (monRSA.FinessGeo == sFinessGeo)
                {
                    // Reached only when RUM 0's FINESS equalled sFinessGeo, or when both values
                    // are null.
                    return monRSA;
                }
                else
                {
                    // Callers receive null for stays whose first RUM belongs to another FINESS and
                    // must check for it.
                    return null;
                }

            }
            catch
            {
                throw;
            }

        }




        /// <summary>
        /// Constructeur statique depuis une ligne de RSA226 ne retenant que le RUM ayant fourni le DP
        /// </summary>
        /// <param name="sFinessGeo"></param>
        /// <param name="ligneRSA"></param>
        /// <returns></returns>
        public static DischargeRecord ParseLigneRSADPA(String sFinessGeo, string ligneRSA)
        {
            // Same 247 layout as ParseLigneRSA(sFinessGeo, ligneRSA), but the RUM-derived fields
            // come only from the RUM that supplied the DP, and only when its FINESS equals
            // sFinessGeo. Header, DAS and procedure fields still come from the whole line. The RUM
            // width 61 is written inline here instead of through a variable.
            try
            {
                int ixTypeUM = 247;// 247
                                   //on  parse et on charge les données ------------------------------------------------------
                DischargeRecord monRSA = new DischargeRecord();

                monRSA.IndexRSA = UtilsLoTas.ConvertInteger(ligneRSA.Substring(12, 10), 0);
                monRSA.GhmGenrsa = ligneRSA.Substring(41, 6).ToUpper();
                int nbRum = UtilsLoTas.ConvertInteger(ligneRSA.Substring(50, 2), 0);
                monRSA.NbRum = nbRum;
                monRSA.AgeEnAnnee = UtilsLoTas.ConvertInteger(ligneRSA.Substring(52, 3), 0);
                monRSA.AgeEnJour = UtilsLoTas.ConvertInteger(ligneRSA.Substring(55, 3), 0);
                monRSA.Sexe = ligneRSA.Substring(58, 1) == "1" ? "M" : "F";
                monRSA.ModeEntree = ligneRSA.Substring(59, 1);
                monRSA.Provenance = ligneRSA.Substring(60, 1);
                monRSA.MoisSortie = UtilsLoTas.ConvertInteger(ligneRSA.Substring(61, 2), 13);
                monRSA.AnneeSortie = UtilsLoTas.ConvertInteger(ligneRSA.Substring(63, 4), 2050);
                monRSA.ModeSortie = ligneRSA.Substring(67, 1);
                monRSA.Destination = ligneRSA.Substring(68, 1);
                monRSA.TypeSejour = ligneRSA.Substring(69, 1).ToUpper();
                monRSA.DureeSejour = UtilsLoTas.ConvertInteger(ligneRSA.Substring(70, 4), 0);
                monRSA.NbSeances = UtilsLoTas.ConvertInteger(ligneRSA.Substring(93, 2), 1);
                monRSA.TopAdmissionMaisondeNaissance = ligneRSA.Substring(107, 1) == "1" ? true : false; // 107 à 108
                monRSA.TopRadiationPartielleAvastin = ligneRSA.Substring(108, 1) == "1" ? true : false; // 108 à 109
                monRSA.TopGHSMinore = ligneRSA.Substring(111, 1) == "1" ? true : false; // 111 à 112
                int nbSupReaForfaitaire = UtilsLoTas.ConvertInteger(ligneRSA.Substring(113, 1), 0);
                int nbIndiceSupREP = UtilsLoTas.ConvertInteger(ligneRSA.Substring(135, 1), 0); // decallage 2
                monRSA.TypeDeGenerationAutomatiqueDuRSA = UtilsLoTas.ConvertInteger(ligneRSA.Substring(137, 1), 0);
                monRSA.GHSSiNonPriseEnCompteDeInnovation = ligneRSA.Substring(138, 4);
                monRSA.SupplementNn1Count = UtilsLoTas.ConvertInteger(ligneRSA.Substring(166, 3), 0);
                monRSA.SupplementNn2Count = UtilsLoTas.ConvertInteger(ligneRSA.Substring(169, 3), 0);
                monRSA.SupplementNn3Count = UtilsLoTas.ConvertInteger(ligneRSA.Substring(172, 3), 0);
                monRSA.SupplementRepCount = UtilsLoTas.ConvertInteger(ligneRSA.Substring(175, 3), 0);
                monRSA.LitSoinsPalliatifs = UtilsLoTas.ConvertInteger(ligneRSA.Substring(178, 1), 2); // 178 à 179 en RAPIDE
                // Kept on the record. The same two characters are read again below to choose the
                // DP RUM.
                monRSA.NSequentielRUMAyantFourniLeDP = UtilsLoTas.ConvertInteger(ligneRSA.Substring(209, 2), 0); // Link entre 209 à 211
                monRSA.PrincipalDiagnosis = ligneRSA.Substring(211, 6).ToUpper();
                monRSA.RelatedDiagnosis = ligneRSA.Substring(217, 6).ToUpper();// 217 à 223 en RAPIDE
                monRSA.DrOBE = ligneRSA.Substring(217, 6).ToUpper().StartsWith("R") ? ligneRSA.Substring(217, 6) : "";// 217 à 223 en RAPIDE
                int nbDas = UtilsLoTas.ConvertInteger(ligneRSA.Substring(223, 4), 0); // 223 à 227 en RAPIDE
                monRSA.NbActes = UtilsLoTas.ConvertInteger(ligneRSA.Substring(227, 5), 0); // 227 à 232 en RAPIDE
                // ListDasOBE starts from the related diagnosis exactly as in the other parsers,
                // independent of which RUM is kept.
                monRSA.ListDasOBE = monRSA.DrOBE != string.Empty ? monRSA.DrOBE + ";" : "";

                int nbJoursCumules = 0;

                monRSA.MatPrem2j = monRSA.GhmGenrsa.StartsWith("28Z27Z");
                monRSA.SejourMultirum = monRSA.NbRum > 1;
                monRSA.ReaPrem2j = false;
                monRSA.SiPrem2j = false;
                monRSA.SpPrem2j = false;
                monRSA.ScPrem2j = false;
                monRSA.ZsPrem2j = false;
                monRSA.ListDas = string.Empty;
                monRSA.SejourAnesth = false;
                monRSA.SejourRcp = false;

                // These are the same formulas as in the other 247-layout parsers. For example,
                // nbRum 1, no supplements and nbDas 2 give debutActes = 61 + 12 + 247 + 3 = 323
                // and debutDas = 247 + 61 = 308.
                int debutActes = nbRum * 61 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + nbDas * 6 + ixTypeUM + 3;
                int debutDas = ixTypeUM + nbSupReaForfaitaire * 2 + nbIndiceSupREP * 7 + nbRum * 61;

                // Converts the 1-based RUM number at offset 209 into a zero-based index, so "02"
                // gives 1, the second RUM. If the field gives 0, the index is -1, no RUM matches,
                // FinessGeo stays null and the method returns null.
                int indiceUMporteDP = UtilsLoTas.ConvertInteger(ligneRSA.Substring(209, 2), 0) - 1;

                monRSA.RumPrincipalDiagnoses = string.Empty;
                // All RUMs are visited, but at most one passes the test. The RUM lists and TypeUm
                // therefore hold a single RUM's values, and RumRelatedDiagnoses and TypeUm stay
                // null when no RUM passes.
                for (int i = 0; i < monRSA.NbRum; i++)
                {
                    // Both conditions must hold. A DP RUM from another FINESS is skipped, which
                    // leaves FinessGeo null and makes the method return null.
                    if (i == indiceUMporteDP && ligneRSA.Substring(ixTypeUM + 5 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 61, 9) == sFinessGeo)
                    {
                        monRSA.RumPrincipalDiagnoses = monRSA.RumPrincipalDiagnoses + ligneRSA.Substring(ixTypeUM + 15 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 61, 6) + ";";
                        monRSA.RumRelatedDiagnoses = monRSA.RumRelatedDiagnoses + ligneRSA.Substring(ixTypeUM + 21 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 61, 6) + ";";
                        monRSA.TypeUm = monRSA.TypeUm + ligneRSA.Substring(ixTypeUM + 41 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 61, 4) + ";";
                        monRSA.TypeUm = monRSA.TypeUm + ligneRSA.Substring(ixTypeUM + 51 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 61, 4) + ";";
                        // nbJoursCumules only grows inside this branch, which runs for one RUM at
                        // most, so it is 0 here and the test reduces to i < 2. The flags are set
                        // only when the DP RUM is the first or second RUM, and only from that
                        // RUM's own two types.
                        if (nbJoursCumules < 2 && i < 2)
                        {
                            monRSA.ReaPrem2j = monRSA.ReaPrem2j || monRSA.TypeUm.Contains("U151");
                            monRSA.SiPrem2j = monRSA.SiPrem2j || monRSA.TypeUm.Contains("U152");
                            monRSA.SpPrem2j = monRSA.SpPrem2j || monRSA.TypeUm.Contains("U153");
                            monRSA.ScPrem2j = monRSA.ScPrem2j || monRSA.TypeUm.Contains("U154");
                            monRSA.ZsPrem2j = monRSA.ZsPrem2j || monRSA.TypeUm.Contains("U156");
                        }
                        // The total is not read again after the single matching RUM has been
                        // handled.
                        nbJoursCumules = nbJoursCumules + UtilsLoTas.ConvertInteger(ligneRSA.Substring(ixTypeUM + 36 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 61, 4), 0);
                        // Taken from the RUM already compared with sFinessGeo, so FinessGeo equals
                        // sFinessGeo whenever it is set.
                        monRSA.FinessGeo = ligneRSA.Substring(ixTypeUM + 5 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 61, 9);
                        // TypeUm holds only the DP RUM's codes here, so the fourth character
                        // belongs to that RUM's first UM type.
                        monRSA.TypeUm1erP = (monRSA.TypeUm.Substring(3, 1) == "M" ? true : false);
                        // Stricter than in the other parsers: true only when the DP RUM has a U156
                        // type and the stay has exactly one RUM.
                        monRSA.IsShortStayUnit = (monRSA.TypeUm.Contains("U156") && monRSA.NbRum == 1 ? true : false);
                    }
                }

                // The DAS lists cover the whole stay, whichever RUM was kept.
                for (int i = 0; i < nbDas; i++)
                {
                    monRSA.ListDas = monRSA.ListDas + ligneRSA.Substring(ixTypeUM + nbRum * 61 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 6, 6) + ";";
                    if (ligneRSA.Substring(ixTypeUM + nbRum * 61 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 6, 6).ToUpper().StartsWith("R"))
                    {
                        monRSA.ListDasOBE = monRSA.ListDasOBE + ligneRSA.Substring(ixTypeUM + nbRum * 61 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 6, 6) + ";";
                    }
                }

                // O80 scan over all DAS codes, stopping at the first match and staying false when
                // nbDas is 0.
                for (int i = 0; i < nbDas; i++)
                {
                    monRSA.SejourAccouch = ligneRSA.Substring(debutDas + i * 6, 6).StartsWith("O80");
                    if (monRSA.SejourAccouch) break;
                }

                // O04 or Z350 scan over all DAS codes. When it stays false, the RUM scan at the
                // end is tried.
                for (int i = 0; i < nbDas; i++)
                {
                    monRSA.SejourHPP = ligneRSA.Substring(debutDas + i * 6, 6).StartsWith("O04") || ligneRSA.Substring(debutDas + i * 6, 6).StartsWith("Z350");
                    if (monRSA.SejourHPP) break;
                }

                monRSA.ListCCAM = string.Empty;
                // Procedures come from every entry on the line, not only from the DP RUM.
                for (int i = 0; i < monRSA.NbActes; i++)
                {
                    monRSA.ListCCAM = monRSA.ListCCAM + ligneRSA.Substring(debutActes + i * 24, 11) + ";";
                    if (!monRSA.SejourAnesth && ligneRSA.Substring(debutActes + i * 24, 11).EndsWith("001"))
                    {
                        monRSA.SejourAnesth = true;
                    }
                    if (!monRSA.SejourRcp && "TMPA011REA034REP001".Contains(ligneRSA.Substring(debutActes + i * 24, 8).Trim()))
                    {
                        monRSA.SejourRcp = true;
                    }
                }
                // The TRS and IRA tests search the same joined ListCCAM text, so they also reflect
                // the whole stay.
                monRSA.HasTrsProcedure = false;
                if (monRSA.ListCCAM.Contains("GLQE003") || monRSA.ListCCAM.Contains("GLQE005") || monRSA.ListCCAM.Contains("GLQE006"))
                {
                    monRSA.HasTrsProcedure = true;
                }

                monRSA.HasIraProcedure = false;
                if (monRSA.ListCCAM.Contains("EBLA003") || monRSA.ListCCAM.Contains("GLQE003") || monRSA.ListCCAM.Contains("GLQP003"))
                {
                    monRSA.HasIraProcedure = true;
                }

                // Seven-character upper-cased codes, compared below by exact equality with the
                // Tools codes.
                monRSA.TypeActe = new List<string>();
                for (int i = 0; i < monRSA.NbActes; i++)
                {
                    monRSA.TypeActe.Add(ligneRSA.Substring(debutActes + i * 24, 7).ToUpper());
                }

                // Builds ActeCCAM in the fixed order of the tests, and it stays null when no
                // listed code is present.
                if (monRSA.TypeActe.Contains(Tools.CodeActeMa009))
                {
                    monRSA.ActeCCAM = Tools.CodeActeMa009 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeMc007))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeMc007 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeA001))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeA001 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeC003))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeC003 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeFa011))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeFa011 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeFc018))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeFc018 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeFa001))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeFa001 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeFc004))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeFc004 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeGa009))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeGa009 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeGc027))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeGc027 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeMa010))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeMa010 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeMc006))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeMc006 + ";";
                }
                // This scan checks every RUM's two diagnosis fields, not only those of the DP RUM.
                if (!monRSA.SejourHPP)
                {
                    // Block base plus 14. With 61-character blocks and no supplements, this gives
                    // 261 for RUM 0 and 322 for RUM 1.
                    int ixDiag = ixTypeUM + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + 14;
                    for (int i = 0; i < nbRum; i++)
                    {
                        // 14 à 27 en RAPIDE
                        monRSA.SejourHPP = ligneRSA.Substring(ixDiag + i * 61, 6).StartsWith("O04") || ligneRSA.Substring(ixDiag + i * 61, 6).StartsWith("Z350") ||
                            ligneRSA.Substring(ixDiag + 6 + i * 61, 6).StartsWith("O04") || ligneRSA.Substring(ixDiag + 6 + i * 61, 6).StartsWith("Z350");
                        if (monRSA.SejourHPP) break;
                    }
                }

                // garde : on retourne le RSA si c'est le bon FinessGeo sinon on retourne null
                if (monRSA.FinessGeo == sFinessGeo)
                {
                    // Returned only when the DP RUM was found under sFinessGeo.
                    return monRSA;
                }
                else
                {
                    // Null when the DP index pointed outside the RUMs or the DP RUM has another
                    // FINESS.
                    return null;
                }

            }
            catch
            {
                throw;
            }

        }


        /// <summary>
        /// Constructeur statique depuis une ligne de RSA226 avec une fenêtre glissante sur les étabissements (RSA que l'on remonte pour les établissement concernés) - grapper généralisé en dehors du PCC ...
        /// </summary>
        /// <param name="sFinessGeo"></param>
        /// <param name="lisIndexRSA"></param>
        /// <param name="ligneRSA"></param>
        /// <returns></returns>
        public static DischargeRecord ParseLigneRSA_ATBIR_PCC(String sFinessGeo, List<int> lisIndexRSA, string ligneRSA)
        {
            // Filters on the RSA index before parsing: a line whose index is not in lisIndexRSA
            // returns null without reading more fields. Otherwise it parses the 247 layout, takes
            // FinessGeo from the RUM that supplied the DP, and returns the record only when that
            // FINESS equals sFinessGeo.
            try
            {
                bool bFound = false;
                // A linear scan, so the cost per line grows with the length of the list, and the
                // index field is converted again on each pass. An empty list filters out every
                // line.
                foreach (int indiceRSA in lisIndexRSA)
                {
                    if (indiceRSA == UtilsLoTas.ConvertInteger(ligneRSA.Substring(12, 10), 0))
                    {
                        bFound = true;
                        break;
                    }
                }
                if (!bFound)
                {
                    // This early null looks the same to callers as a FINESS mismatch further down.
                    return null;
                }

                int ixTypeUM = 247;// 247
                                   //on  parse et on charge les données ------------------------------------------------------
                DischargeRecord monRSA = new DischargeRecord();

                // Converted again from the same 10 characters that the filter compared.
                monRSA.IndexRSA = UtilsLoTas.ConvertInteger(ligneRSA.Substring(12, 10), 0);
                monRSA.GhmGenrsa = ligneRSA.Substring(41, 6).ToUpper();
                int nbRum = UtilsLoTas.ConvertInteger(ligneRSA.Substring(50, 2), 0);
                monRSA.NbRum = nbRum;
                monRSA.AgeEnAnnee = UtilsLoTas.ConvertInteger(ligneRSA.Substring(52, 3), 0);
                monRSA.AgeEnJour = UtilsLoTas.ConvertInteger(ligneRSA.Substring(55, 3), 0);
                monRSA.Sexe = ligneRSA.Substring(58, 1) == "1" ? "M" : "F";
                monRSA.ModeEntree = ligneRSA.Substring(59, 1);
                monRSA.Provenance = ligneRSA.Substring(60, 1);
                monRSA.MoisSortie = UtilsLoTas.ConvertInteger(ligneRSA.Substring(61, 2), 13);
                monRSA.AnneeSortie = UtilsLoTas.ConvertInteger(ligneRSA.Substring(63, 4), 2050);
                monRSA.ModeSortie = ligneRSA.Substring(67, 1);
                monRSA.Destination = ligneRSA.Substring(68, 1);
                monRSA.TypeSejour = ligneRSA.Substring(69, 1).ToUpper();
                monRSA.DureeSejour = UtilsLoTas.ConvertInteger(ligneRSA.Substring(70, 4), 0);
                monRSA.NbSeances = UtilsLoTas.ConvertInteger(ligneRSA.Substring(93, 2), 1);
                monRSA.TopAdmissionMaisondeNaissance = ligneRSA.Substring(107, 1) == "1" ? true : false; // 107 à 108
                monRSA.TopRadiationPartielleAvastin = ligneRSA.Substring(108, 1) == "1" ? true : false; // 108 à 109
                monRSA.TopGHSMinore = ligneRSA.Substring(111, 1) == "1" ? true : false; // 111 à 112
                int nbSupReaForfaitaire = UtilsLoTas.ConvertInteger(ligneRSA.Substring(113, 1), 0);
                int nbIndiceSupREP = UtilsLoTas.ConvertInteger(ligneRSA.Substring(135, 1), 0); // decallage 2
                monRSA.TypeDeGenerationAutomatiqueDuRSA = UtilsLoTas.ConvertInteger(ligneRSA.Substring(137, 1), 0);
                monRSA.GHSSiNonPriseEnCompteDeInnovation = ligneRSA.Substring(138, 4);
                monRSA.SupplementNn1Count = UtilsLoTas.ConvertInteger(ligneRSA.Substring(166, 3), 0);
                monRSA.SupplementNn2Count = UtilsLoTas.ConvertInteger(ligneRSA.Substring(169, 3), 0);
                monRSA.SupplementNn3Count = UtilsLoTas.ConvertInteger(ligneRSA.Substring(172, 3), 0);
                monRSA.SupplementRepCount = UtilsLoTas.ConvertInteger(ligneRSA.Substring(175, 3), 0);
                monRSA.LitSoinsPalliatifs = UtilsLoTas.ConvertInteger(ligneRSA.Substring(178, 1), 2); // 178 à 179 en RAPIDE
                monRSA.NSequentielRUMAyantFourniLeDP = UtilsLoTas.ConvertInteger(ligneRSA.Substring(209, 2), 0); // Link entre 209 à 211
                monRSA.PrincipalDiagnosis = ligneRSA.Substring(211, 6).ToUpper();
                monRSA.RelatedDiagnosis = ligneRSA.Substring(217, 6).ToUpper();// 217 à 223 en RAPIDE
                monRSA.DrOBE = ligneRSA.Substring(217, 6).ToUpper().StartsWith("R") ? ligneRSA.Substring(217, 6) : "";// 217 à 223 en RAPIDE
                int nbDas = UtilsLoTas.ConvertInteger(ligneRSA.Substring(223, 4), 0); // 223 à 227 en RAPIDE
                monRSA.NbActes = UtilsLoTas.ConvertInteger(ligneRSA.Substring(227, 5), 0); // 227 à 232 en RAPIDE
                monRSA.ListDasOBE = monRSA.DrOBE != string.Empty ? monRSA.DrOBE + ";" : "";

                int nbJoursCumules = 0;

                monRSA.MatPrem2j = monRSA.GhmGenrsa.StartsWith("28Z27Z");
                monRSA.SejourMultirum = monRSA.NbRum > 1;
                monRSA.ReaPrem2j = false;
                monRSA.SiPrem2j = false;
                monRSA.SpPrem2j = false;
                monRSA.ScPrem2j = false;
                monRSA.ZsPrem2j = false;
                monRSA.ListDas = string.Empty;
                monRSA.SejourAnesth = false;
                monRSA.SejourRcp = false;

                int increUM = 61;
                // Same zone formulas as the unfiltered 247-layout parser. Filtering has already
                // happened, so only listed lines pay this cost.
                int debutActes = nbRum * increUM + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + nbDas * 6 + ixTypeUM + 3;
                int debutDas = ixTypeUM + nbSupReaForfaitaire * 2 + nbIndiceSupREP * 7 + nbRum * increUM;

                // Zero-based index of the DP RUM. A field value of 0 gives -1, so no RUM matches
                // and FinessGeo stays null.
                int indiceUMporteDP = UtilsLoTas.ConvertInteger(ligneRSA.Substring(209, 2), 0) - 1;

                monRSA.RumPrincipalDiagnoses = string.Empty;
                // Unlike ParseLigneRSADPA, every RUM is appended to the RUM lists and TypeUm. Only
                // FinessGeo, TypeUm1erP and IsShortStayUnit depend on the DP RUM.
                for (int i = 0; i < monRSA.NbRum; i++)
                {
                    monRSA.RumPrincipalDiagnoses = monRSA.RumPrincipalDiagnoses + ligneRSA.Substring(ixTypeUM + 15 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 6) + ";";
                    monRSA.RumRelatedDiagnoses = monRSA.RumRelatedDiagnoses + ligneRSA.Substring(ixTypeUM + 21 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 6) + ";";
                    monRSA.TypeUm = monRSA.TypeUm + ligneRSA.Substring(ixTypeUM + 41 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 4) + ";";
                    monRSA.TypeUm = monRSA.TypeUm + ligneRSA.Substring(ixTypeUM + 51 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 4) + ";";
                    // Uses the same two-RUM window as ParseLigneRSA(sFinessGeo, ligneRSA), based
                    // on the day total added after each check.
                    if (nbJoursCumules < 2 && i < 2)
                    {
                        monRSA.ReaPrem2j = monRSA.ReaPrem2j || monRSA.TypeUm.Contains("U151");
                        monRSA.SiPrem2j = monRSA.SiPrem2j || monRSA.TypeUm.Contains("U152");
                        monRSA.SpPrem2j = monRSA.SpPrem2j || monRSA.TypeUm.Contains("U153");
                        monRSA.ScPrem2j = monRSA.ScPrem2j || monRSA.TypeUm.Contains("U154");
                        monRSA.ZsPrem2j = monRSA.ZsPrem2j || monRSA.TypeUm.Contains("U156");
                    }
                    // Here the day count comes from the 4 characters at +37 in each block.
                    nbJoursCumules = nbJoursCumules + UtilsLoTas.ConvertInteger(ligneRSA.Substring(ixTypeUM + 37 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 4), 0);
                    // FinessGeo is taken from the DP RUM with no comparison at this point, and the
                    // final guard does the FINESS check. If the DP index matches no RUM, FinessGeo
                    // stays null.
                    if (i == indiceUMporteDP)
                    {
                        // Reads 9 characters at +6 from the block start.
                        monRSA.FinessGeo = ligneRSA.Substring(ixTypeUM + 6 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 9);
                        // TypeUm holds the codes of RUMs 0 to i here. Characters 0 to 3 are still
                        // RUM 0's first type, while the U156 test below sees every code up to and
                        // including the DP RUM.
                        monRSA.TypeUm1erP = (monRSA.TypeUm.Substring(3, 1) == "M" ? true : false);
                        monRSA.IsShortStayUnit = (monRSA.TypeUm.Contains("U156") ? true : false);
                    }
                }

                // DAS codes for the whole stay, with R codes also appended to ListDasOBE.
                for (int i = 0; i < nbDas; i++)
                {
                    monRSA.ListDas = monRSA.ListDas + ligneRSA.Substring(ixTypeUM + nbRum * increUM + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 6, 6) + ";";
                    if (ligneRSA.Substring(ixTypeUM + nbRum * increUM + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 6, 6).ToUpper().StartsWith("R"))
                    {
                        monRSA.ListDasOBE = monRSA.ListDasOBE + ligneRSA.Substring(ixTypeUM + nbRum * increUM + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 6, 6) + ";";
                    }
                }

                // Stops at the first DAS starting with O80.
                for (int i = 0; i < nbDas; i++)
                {
                    monRSA.SejourAccouch = ligneRSA.Substring(debutDas + i * 6, 6).StartsWith("O80");
                    if (monRSA.SejourAccouch) break;
                }

                // Stops at the first DAS starting with O04 or Z350.
                for (int i = 0; i < nbDas; i++)
                {
                    monRSA.SejourHPP = ligneRSA.Substring(debutDas + i * 6, 6).StartsWith("O04") || ligneRSA.Substring(debutDas + i * 6, 6).StartsWith("Z350");
                    if (monRSA.SejourHPP) break;
                }

                monRSA.ListCCAM = string.Empty;
                // Procedure entries are 24 characters apart from debutActes, whichever RUM
                // supplied the DP.
                for (int i = 0; i < monRSA.NbActes; i++)
                {
                    monRSA.ListCCAM = monRSA.ListCCAM + ligneRSA.Substring(debutActes + i * 24, 11) + ";";
                    if (!monRSA.SejourAnesth && ligneRSA.Substring(debutActes + i * 24, 11).EndsWith("001"))
                    {
                        monRSA.SejourAnesth = true;
                    }
                    if (!monRSA.SejourRcp && "TMPA011REA034REP001".Contains(ligneRSA.Substring(debutActes + i * 24, 8).Trim()))
                    {
                        monRSA.SejourRcp = true;
                    }
                }
                monRSA.HasTrsProcedure = false;
                if (monRSA.ListCCAM.Contains("GLQE003") || monRSA.ListCCAM.Contains("GLQE005") || monRSA.ListCCAM.Contains("GLQE006"))
                {
                    monRSA.HasTrsProcedure = true;
                }

                monRSA.HasIraProcedure = false;
                if (monRSA.ListCCAM.Contains("EBLA003") || monRSA.ListCCAM.Contains("GLQE003") || monRSA.ListCCAM.Contains("GLQP003"))
                {
                    monRSA.HasIraProcedure = true;
                }

                // TypeActe is rebuilt from the same entries as ListCCAM, but from their first 7
                // characters.
                monRSA.TypeActe = new List<string>();
                for (int i = 0; i < monRSA.NbActes; i++)
                {
                    monRSA.TypeActe.Add(ligneRSA.Substring(debutActes + i * 24, 7).ToUpper());
                }

                // ActeCCAM stays null when none of the Tools codes occurs.
                if (monRSA.TypeActe.Contains(Tools.CodeActeMa009))
                {
                    monRSA.ActeCCAM = Tools.CodeActeMa009 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeMc007))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeMc007 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeA001))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeA001 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeC003))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeC003 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeFa011))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeFa011 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeFc018))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeFc018 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeFa001))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeFa001 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeFc004))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeFc004 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeGa009))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeGa009 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeGc027))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeGc027 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeMa010))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeMa010 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeMc006))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeMc006 + ";";
                }
                // The RUM-level HPP scan covers every RUM, using the +14 and +20 fields.
                if (!monRSA.SejourHPP)
                {
                    int ixDiag = ixTypeUM + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + 14;
                    for (int i = 0; i < nbRum; i++)
                    {
                        // 14 à 27 en RAPIDE
                        monRSA.SejourHPP = ligneRSA.Substring(ixDiag + i * increUM, 6).StartsWith("O04") || ligneRSA.Substring(ixDiag + i * increUM, 6).StartsWith("Z350") ||
                            ligneRSA.Substring(ixDiag + 6 + i * increUM, 6).StartsWith("O04") || ligneRSA.Substring(ixDiag + 6 + i * increUM, 6).StartsWith("Z350");
                        if (monRSA.SejourHPP) break;
                    }
                }

                // garde : on retourne le RSA si c'est le bon FinessGeo sinon on retourne null
                if (monRSA.FinessGeo == sFinessGeo)
                {
                    // The DP RUM's FINESS matched sFinessGeo.
                    return monRSA;
                }
                else
                {
                    // Null also when the DP RUM number pointed to no RUM, because FinessGeo is
                    // then null.
                    return null;
                }

            }
            catch
            {
                throw;
            }

        }



        /// <summary>
        /// Constructeur statique depuis une ligne de RSA226 avec une fenêtre glissante sur les étabissements (RSA que l'on remonte pour les établissement concernés) - grapper généralisé en dehors du PCC ...
        /// </summary>
        /// <param name="sFinessGeo"></param>
        /// <param name="lisIndexRSA"></param>
        /// <param name="ligneRSA"></param>
        /// <returns></returns>
        public static DischargeRecord ParseLigneRSA_Hashtable(String sFinessGeo, Hashtable lisIndexRSA, string ligneRSA)
        {
            // Same parsing as ParseLigneRSA_ATBIR_PCC. The only difference is that the index
            // filter is a Hashtable key lookup instead of a scan through a list.
            try
            {
                // Hashtable keys are objects compared with Equals, so the converted int is boxed
                // and matches only keys stored as boxed int values. Keys stored as long or string
                // never match. Values stored in the table are not read.
                if (!lisIndexRSA.ContainsKey(UtilsLoTas.ConvertInteger(ligneRSA.Substring(12, 10), 0)))
                {
                    // Filtered out before any field is parsed.
                    return null;
                }

                int ixTypeUM = 247;// 247
                //on  parse et on charge les données ------------------------------------------------------
                DischargeRecord monRSA = new DischargeRecord();

                monRSA.IndexRSA = UtilsLoTas.ConvertInteger(ligneRSA.Substring(12, 10), 0);
                monRSA.GhmGenrsa = ligneRSA.Substring(41, 6).ToUpper();
                int nbRum = UtilsLoTas.ConvertInteger(ligneRSA.Substring(50, 2), 0);
                monRSA.NbRum = nbRum;
                monRSA.AgeEnAnnee = UtilsLoTas.ConvertInteger(ligneRSA.Substring(52, 3), 0);
                monRSA.AgeEnJour = UtilsLoTas.ConvertInteger(ligneRSA.Substring(55, 3), 0);
                monRSA.Sexe = ligneRSA.Substring(58, 1) == "1" ? "M" : "F";
                monRSA.ModeEntree = ligneRSA.Substring(59, 1);
                monRSA.Provenance = ligneRSA.Substring(60, 1);
                monRSA.MoisSortie = UtilsLoTas.ConvertInteger(ligneRSA.Substring(61, 2), 13);
                monRSA.AnneeSortie = UtilsLoTas.ConvertInteger(ligneRSA.Substring(63, 4), 2050);
                monRSA.ModeSortie = ligneRSA.Substring(67, 1);
                monRSA.Destination = ligneRSA.Substring(68, 1);
                monRSA.TypeSejour = ligneRSA.Substring(69, 1).ToUpper();
                monRSA.DureeSejour = UtilsLoTas.ConvertInteger(ligneRSA.Substring(70, 4), 0);
                monRSA.NbSeances = UtilsLoTas.ConvertInteger(ligneRSA.Substring(93, 2), 1);
                monRSA.TopAdmissionMaisondeNaissance = ligneRSA.Substring(107, 1) == "1" ? true : false; // 107 à 108
                monRSA.TopRadiationPartielleAvastin = ligneRSA.Substring(108, 1) == "1" ? true : false; // 108 à 109
                monRSA.TopGHSMinore = ligneRSA.Substring(111, 1) == "1" ? true : false; // 111 à 112
                int nbSupReaForfaitaire = UtilsLoTas.ConvertInteger(ligneRSA.Substring(113, 1), 0);
                int nbIndiceSupREP = UtilsLoTas.ConvertInteger(ligneRSA.Substring(135, 1), 0); // decallage 2
                monRSA.TypeDeGenerationAutomatiqueDuRSA = UtilsLoTas.ConvertInteger(ligneRSA.Substring(137, 1), 0);
                monRSA.GHSSiNonPriseEnCompteDeInnovation = ligneRSA.Substring(138, 4);
                monRSA.SupplementNn1Count = UtilsLoTas.ConvertInteger(ligneRSA.Substring(166, 3), 0);
                monRSA.SupplementNn2Count = UtilsLoTas.ConvertInteger(ligneRSA.Substring(169, 3), 0);
                monRSA.SupplementNn3Count = UtilsLoTas.ConvertInteger(ligneRSA.Substring(172, 3), 0);
                monRSA.SupplementRepCount = UtilsLoTas.ConvertInteger(ligneRSA.Substring(175, 3), 0);
                monRSA.LitSoinsPalliatifs = UtilsLoTas.ConvertInteger(ligneRSA.Substring(178, 1), 2); // 178 à 179 en RAPIDE
                monRSA.NSequentielRUMAyantFourniLeDP = UtilsLoTas.ConvertInteger(ligneRSA.Substring(209, 2), 0); // Link entre 209 à 211
                monRSA.PrincipalDiagnosis = ligneRSA.Substring(211, 6).ToUpper();
                monRSA.RelatedDiagnosis = ligneRSA.Substring(217, 6).ToUpper();// 217 à 223 en RAPIDE
                monRSA.DrOBE = ligneRSA.Substring(217, 6).ToUpper().StartsWith("R") ? ligneRSA.Substring(217, 6) : "";// 217 à 223 en RAPIDE
                int nbDas = UtilsLoTas.ConvertInteger(ligneRSA.Substring(223, 4), 0); // 223 à 227 en RAPIDE
                monRSA.NbActes = UtilsLoTas.ConvertInteger(ligneRSA.Substring(227, 5), 0); // 227 à 232 en RAPIDE
                monRSA.ListDasOBE = monRSA.DrOBE != string.Empty ? monRSA.DrOBE + ";" : "";

                int nbJoursCumules = 0;

                monRSA.MatPrem2j = monRSA.GhmGenrsa.StartsWith("28Z27Z");
                monRSA.SejourMultirum = monRSA.NbRum > 1;
                monRSA.ReaPrem2j = false;
                monRSA.SiPrem2j = false;
                monRSA.SpPrem2j = false;
                monRSA.ScPrem2j = false;
                monRSA.ZsPrem2j = false;
                monRSA.ListDas = string.Empty;
                monRSA.SejourAnesth = false;
                monRSA.SejourRcp = false;

                int increUM = 61;
                // Same zone formulas as in the list-filtered parser, with increUM 61.
                int debutActes = nbRum * increUM + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + nbDas * 6 + ixTypeUM + 3;
                int debutDas = ixTypeUM + nbSupReaForfaitaire * 2 + nbIndiceSupREP * 7 + nbRum * increUM;

                // Same DP RUM index as in the list-filtered parser. A field value of 0 gives -1,
                // and the method then returns null.
                int indiceUMporteDP = UtilsLoTas.ConvertInteger(ligneRSA.Substring(209, 2), 0) - 1;

                monRSA.RumPrincipalDiagnoses = string.Empty;
                for (int i = 0; i < monRSA.NbRum; i++)
                {
                    monRSA.RumPrincipalDiagnoses = monRSA.RumPrincipalDiagnoses + ligneRSA.Substring(ixTypeUM + 15 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 6) + ";";
                    monRSA.RumRelatedDiagnoses = monRSA.RumRelatedDiagnoses + ligneRSA.Substring(ixTypeUM + 21 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 6) + ";";
                    monRSA.TypeUm = monRSA.TypeUm + ligneRSA.Substring(ixTypeUM + 41 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 4) + ";";
                    monRSA.TypeUm = monRSA.TypeUm + ligneRSA.Substring(ixTypeUM + 51 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 4) + ";";
                    // The flags can come only from RUMs 0 and 1, and RUM 1 counts only when RUM
                    // 0's day total is below 2.
                    if (nbJoursCumules < 2 && i < 2)
                    {
                        monRSA.ReaPrem2j = monRSA.ReaPrem2j || monRSA.TypeUm.Contains("U151");
                        monRSA.SiPrem2j = monRSA.SiPrem2j || monRSA.TypeUm.Contains("U152");
                        monRSA.SpPrem2j = monRSA.SpPrem2j || monRSA.TypeUm.Contains("U153");
                        monRSA.ScPrem2j = monRSA.ScPrem2j || monRSA.TypeUm.Contains("U154");
                        monRSA.ZsPrem2j = monRSA.ZsPrem2j || monRSA.TypeUm.Contains("U156");
                    }
                    // Day count read at +37 in each block.
                    nbJoursCumules = nbJoursCumules + UtilsLoTas.ConvertInteger(ligneRSA.Substring(ixTypeUM + 37 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 4), 0);
                    // Only the DP RUM sets FinessGeo, TypeUm1erP and IsShortStayUnit. Every RUM
                    // still feeds the lists above.
                    if (i == indiceUMporteDP)
                    {
                        // Reads 9 characters at +6, which the final guard compares with
                        // sFinessGeo.
                        monRSA.FinessGeo = ligneRSA.Substring(ixTypeUM + 6 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 9);
                        monRSA.TypeUm1erP = (monRSA.TypeUm.Substring(3, 1) == "M" ? true : false);
                        monRSA.IsShortStayUnit = (monRSA.TypeUm.Contains("U156") ? true : false);
                    }
                }

                // DAS codes for the whole stay.
                for (int i = 0; i < nbDas; i++)
                {
                    monRSA.ListDas = monRSA.ListDas + ligneRSA.Substring(ixTypeUM + nbRum * increUM + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 6, 6) + ";";
                    if (ligneRSA.Substring(ixTypeUM + nbRum * increUM + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 6, 6).ToUpper().StartsWith("R"))
                    {
                        monRSA.ListDasOBE = monRSA.ListDasOBE + ligneRSA.Substring(ixTypeUM + nbRum * increUM + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 6, 6) + ";";
                    }
                }

                for (int i = 0; i < nbDas; i++)
                {
                    // The loop stops at the first O80 code, and the value stays false when nbDas
                    // is 0.
                    monRSA.SejourAccouch = ligneRSA.Substring(debutDas + i * 6, 6).StartsWith("O80");
                    if (monRSA.SejourAccouch) break;
                }

                for (int i = 0; i < nbDas; i++)
                {
                    monRSA.SejourHPP = ligneRSA.Substring(debutDas + i * 6, 6).StartsWith("O04") || ligneRSA.Substring(debutDas + i * 6, 6).StartsWith("Z350");
                    if (monRSA.SejourHPP) break;
                }

                // ListCCAM takes the first 11 characters of each 24-character entry, joined with
                // ';'.
                monRSA.ListCCAM = string.Empty;
                for (int i = 0; i < monRSA.NbActes; i++)
                {
                    monRSA.ListCCAM = monRSA.ListCCAM + ligneRSA.Substring(debutActes + i * 24, 11) + ";";
                    if (!monRSA.SejourAnesth && ligneRSA.Substring(debutActes + i * 24, 11).EndsWith("001"))
                    {
                        monRSA.SejourAnesth = true;
                    }
                    // A substring test against the run-together code text, as in the other
                    // parsers.
                    if (!monRSA.SejourRcp && "TMPA011REA034REP001".Contains(ligneRSA.Substring(debutActes + i * 24, 8).Trim()))
                    {
                        monRSA.SejourRcp = true;
                    }
                }
                monRSA.HasTrsProcedure = false;
                if (monRSA.ListCCAM.Contains("GLQE003") || monRSA.ListCCAM.Contains("GLQE005") || monRSA.ListCCAM.Contains("GLQE006"))
                {
                    monRSA.HasTrsProcedure = true;
                }

                monRSA.HasIraProcedure = false;
                if (monRSA.ListCCAM.Contains("EBLA003") || monRSA.ListCCAM.Contains("GLQE003") || monRSA.ListCCAM.Contains("GLQP003"))
                {
                    monRSA.HasIraProcedure = true;
                }

                monRSA.TypeActe = new List<string>();
                for (int i = 0; i < monRSA.NbActes; i++)
                {
                    monRSA.TypeActe.Add(ligneRSA.Substring(debutActes + i * 24, 7).ToUpper());
                }

                // ActeCCAM is built in the fixed test order, and null means none of the codes was
                // found.
                if (monRSA.TypeActe.Contains(Tools.CodeActeMa009))
                {
                    monRSA.ActeCCAM = Tools.CodeActeMa009 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeMc007))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeMc007 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeA001))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeA001 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeC003))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeC003 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeFa011))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeFa011 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeFc018))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeFc018 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeFa001))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeFa001 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeFc004))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeFc004 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeGa009))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeGa009 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeGc027))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeGc027 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeMa010))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeMa010 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeMc006))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeMc006 + ";";
                }
                // Fallback HPP scan over every RUM's two diagnosis fields.
                if (!monRSA.SejourHPP)
                {
                    int ixDiag = ixTypeUM + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + 14;
                    for (int i = 0; i < nbRum; i++)
                    {
                        // 14 à 27 en RAPIDE
                        monRSA.SejourHPP = ligneRSA.Substring(ixDiag + i * increUM, 6).StartsWith("O04") || ligneRSA.Substring(ixDiag + i * increUM, 6).StartsWith("Z350") ||
                            ligneRSA.Substring(ixDiag + 6 + i * increUM, 6).StartsWith("O04") || ligneRSA.Substring(ixDiag + 6 + i * increUM, 6).StartsWith("Z350");
                        if (monRSA.SejourHPP) break;
                    }
                }

                // garde : on retourne le RSA si c'est le bon FinessGeo sinon on retourne null
                if (monRSA.FinessGeo == sFinessGeo)
                {
                    // Index listed and DP RUM FINESS equal to sFinessGeo.
                    return monRSA;
                }
                else
                {
                    // Null for a FINESS mismatch or an unmatched DP index.
                    return null;
                }

            }
            catch
            {
                throw;
            }

        }


        /// <summary>
        /// Constructeur statique depuis une ligne de RSA226 - version PIRAMIG
        /// </summary>
        /// <param name="ligneRSA"></param>
        /// <returns></returns>
        public static DischargeRecord ParseLigneRSA(string ligneRSA)
        {
            // Parses the shorter layout, where the variable part starts at 238 and each RUM block
            // is 60 characters. It applies no FINESS or index filter and always returns a record
            // unless a Substring or the TypeUm read below throws. The catch rethrows unchanged.
            try
            {
                // Base of the variable part in this layout, 9 less than in the 247 layout.
                int ixTypeUM = 238;
                //on  parse et on charge les données ------------------------------------------------------
                DischargeRecord monRSA = new DischargeRecord();

                monRSA.IndexRSA = UtilsLoTas.ConvertInteger(ligneRSA.Substring(12, 10), 0);
                monRSA.GhmGenrsa = ligneRSA.Substring(41, 6).ToUpper();
                // NbRum and nbRum hold the same converted value. The RUM loop uses the property,
                // while the offset formulas and the HPP loop use the local.
                monRSA.NbRum = UtilsLoTas.ConvertInteger(ligneRSA.Substring(50, 2), 0);
                int nbRum = UtilsLoTas.ConvertInteger(ligneRSA.Substring(50, 2), 0);
                monRSA.AgeEnAnnee = UtilsLoTas.ConvertInteger(ligneRSA.Substring(52, 3), 0);
                monRSA.AgeEnJour = UtilsLoTas.ConvertInteger(ligneRSA.Substring(55, 3), 0);
                monRSA.Sexe = ligneRSA.Substring(58, 1) == "1" ? "M" : "F";
                monRSA.ModeEntree = ligneRSA.Substring(59, 1);
                monRSA.Provenance = ligneRSA.Substring(60, 1);
                monRSA.MoisSortie = UtilsLoTas.ConvertInteger(ligneRSA.Substring(61, 2), 13);
                monRSA.AnneeSortie = UtilsLoTas.ConvertInteger(ligneRSA.Substring(63, 4), 2050);
                monRSA.ModeSortie = ligneRSA.Substring(67, 1);
                monRSA.Destination = ligneRSA.Substring(68, 1);
                monRSA.TypeSejour = ligneRSA.Substring(69, 1).ToUpper();
                monRSA.DureeSejour = UtilsLoTas.ConvertInteger(ligneRSA.Substring(70, 4), 0);
                // From NbSeances through LitSoinsPalliatifs, header offsets are 5 less than in the
                // 247 layout.
                monRSA.NbSeances = UtilsLoTas.ConvertInteger(ligneRSA.Substring(88, 2), 1);
                monRSA.TopAdmissionMaisondeNaissance = ligneRSA.Substring(102, 1) == "1" ? true : false;
                monRSA.TopRadiationPartielleAvastin = ligneRSA.Substring(103, 1) == "1" ? true : false;
                // Only this parser sets TopRadiationPartielleAlimta, which is read from the
                // character at offset 104. The other parsers leave it false.
                monRSA.TopRadiationPartielleAlimta = ligneRSA.Substring(104, 1) == "1" ? true : false;
                monRSA.TopGHSMinore = ligneRSA.Substring(106, 1) == "1" ? true : false;
                int nbSupReaForfaitaire = UtilsLoTas.ConvertInteger(ligneRSA.Substring(108, 1), 0);
                int nbIndiceSupREP = UtilsLoTas.ConvertInteger(ligneRSA.Substring(130, 1), 0);
                monRSA.TypeDeGenerationAutomatiqueDuRSA = UtilsLoTas.ConvertInteger(ligneRSA.Substring(132, 1), 0);
                monRSA.GHSSiNonPriseEnCompteDeInnovation = ligneRSA.Substring(133, 4);
                monRSA.SupplementNn1Count = UtilsLoTas.ConvertInteger(ligneRSA.Substring(161, 3), 0);
                monRSA.SupplementNn2Count = UtilsLoTas.ConvertInteger(ligneRSA.Substring(164, 3), 0);
                monRSA.SupplementNn3Count = UtilsLoTas.ConvertInteger(ligneRSA.Substring(167, 3), 0);
                monRSA.SupplementRepCount = UtilsLoTas.ConvertInteger(ligneRSA.Substring(170, 3), 0);
                monRSA.LitSoinsPalliatifs = UtilsLoTas.ConvertInteger(ligneRSA.Substring(173, 1), 2);
                // From the DP RUM number on, offsets are 9 less than in the 247 layout. The number
                // is stored but not used to choose a RUM.
                monRSA.NSequentielRUMAyantFourniLeDP = UtilsLoTas.ConvertInteger(ligneRSA.Substring(200, 2), 0);
                monRSA.PrincipalDiagnosis = ligneRSA.Substring(202, 6).ToUpper();
                monRSA.RelatedDiagnosis = ligneRSA.Substring(208, 6).ToUpper();
                monRSA.DrOBE = ligneRSA.Substring(208, 6).ToUpper().StartsWith("R") ? ligneRSA.Substring(208, 6) : "";
                int nbDas = UtilsLoTas.ConvertInteger(ligneRSA.Substring(214, 4), 0);
                monRSA.NbActes = UtilsLoTas.ConvertInteger(ligneRSA.Substring(218, 5), 0);
                // ListDasOBE is seeded with the related diagnosis when it starts with R, as in the
                // other parsers.
                monRSA.ListDasOBE = monRSA.DrOBE != string.Empty ? monRSA.DrOBE + ";" : "";

                int nbJoursCumules = 0;

                monRSA.MatPrem2j = monRSA.GhmGenrsa.StartsWith("28Z27Z");
                monRSA.SejourMultirum = monRSA.NbRum > 1;
                monRSA.ReaPrem2j = false;
                monRSA.SiPrem2j = false;
                monRSA.SpPrem2j = false;
                monRSA.ScPrem2j = false;
                monRSA.ZsPrem2j = false;
                monRSA.ListDas = string.Empty;
                monRSA.SejourAnesth = false;
                monRSA.SejourRcp = false;

                // RUM blocks are 60 characters here. For example, nbRum 2, no supplements and
                // nbDas 1 give debutDas = 238 + 120 = 358 and debutActes = 120 + 6 + 238 + 3 =
                // 367.
                int increUM = 60;
                int debutActes = nbRum * increUM + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + nbDas * 6 + ixTypeUM + 3;
                int debutDas = ixTypeUM + nbSupReaForfaitaire * 2 + nbIndiceSupREP * 7 + nbRum * increUM;

                monRSA.RumPrincipalDiagnoses = string.Empty;
                // Block offsets in this layout are FINESS at +5, DP at +14, DR at +20, day count
                // at +36, and UM types at +40 and +50.
                for (int i = 0; i < monRSA.NbRum; i++)
                {
                    // Overwritten on every RUM, so FinessGeo ends as the last RUM's FINESS. It
                    // stays null when NbRum is 0.
                    monRSA.FinessGeo = ligneRSA.Substring(ixTypeUM + 5 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 9);
                    // DP and DR codes are concatenated with no separator here, so each RUM adds
                    // exactly 6 characters. Split these strings on 6-character boundaries, not on
                    // ';'. RumPrincipalDiagnoses starts empty and RumRelatedDiagnoses starts null.
                    monRSA.RumPrincipalDiagnoses += ligneRSA.Substring(ixTypeUM + 14 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 6);
                    monRSA.RumRelatedDiagnoses += ligneRSA.Substring(ixTypeUM + 20 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 6);
                    monRSA.TypeUm = monRSA.TypeUm + ligneRSA.Substring(ixTypeUM + 40 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 4) + ";";
                    monRSA.TypeUm = monRSA.TypeUm + ligneRSA.Substring(ixTypeUM + 50 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 4) + ";";
                    // Same two-RUM window: RUM 1 counts only when RUM 0's day count is below 2,
                    // and the Contains tests see all codes appended so far.
                    if (nbJoursCumules < 2 && i < 2)
                    {
                        monRSA.ReaPrem2j = monRSA.ReaPrem2j || monRSA.TypeUm.Contains("U151");
                        monRSA.SiPrem2j = monRSA.SiPrem2j || monRSA.TypeUm.Contains("U152");
                        monRSA.SpPrem2j = monRSA.SpPrem2j || monRSA.TypeUm.Contains("U153");
                        monRSA.ScPrem2j = monRSA.ScPrem2j || monRSA.TypeUm.Contains("U154");
                        monRSA.ZsPrem2j = monRSA.ZsPrem2j || monRSA.TypeUm.Contains("U156");
                    }
                    // Added after the check, so RUM 0 always qualifies.
                    nbJoursCumules = nbJoursCumules + UtilsLoTas.ConvertInteger(ligneRSA.Substring(ixTypeUM + 36 + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * increUM, 4), 0);
                }
                // Computed once after the loop from RUM 0's first UM type. With NbRum 0, TypeUm
                // stays null and this line throws a NullReferenceException, which the catch
                // rethrows.
                monRSA.TypeUm1erP = monRSA.TypeUm.Substring(3, 1) == "M" ? true : false;
                // Only RUM 0's first type code is tested, by exact comparison with U156 rather
                // than Contains.
                monRSA.IsShortStayUnit = monRSA.TypeUm.Substring(0, 4) == "U156" ? true : false;

                // DAS codes start right after the 60-character RUM blocks, at debutDas + i * 6.
                for (int i = 0; i < nbDas; i++)
                {
                    monRSA.ListDas = monRSA.ListDas + ligneRSA.Substring(ixTypeUM + nbRum * increUM + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 6, 6) + ";";
                    if (ligneRSA.Substring(ixTypeUM + nbRum * increUM + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 6, 6).ToUpper().StartsWith("R"))
                    {
                        monRSA.ListDasOBE = monRSA.ListDasOBE + ligneRSA.Substring(ixTypeUM + nbRum * increUM + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + i * 6, 6) + ";";
                    }
                }
                // Stops at the first O80 code.
                for (int i = 0; i < nbDas; i++)
                {
                    monRSA.SejourAccouch = ligneRSA.Substring(debutDas + i * 6, 6).StartsWith("O80");
                    if (monRSA.SejourAccouch) break;
                }
                // Stops at the first O04 or Z350 code, and a false result leads to the RUM scan
                // below.
                for (int i = 0; i < nbDas; i++)
                {
                    monRSA.SejourHPP = ligneRSA.Substring(debutDas + i * 6, 6).StartsWith("O04") || ligneRSA.Substring(debutDas + i * 6, 6).StartsWith("Z350");
                    if (monRSA.SejourHPP) break;
                }

                // Each procedure entry is 24 characters long, as in the 247 layout. Only the zone
                // start changes.
                monRSA.ListCCAM = string.Empty;
                for (int i = 0; i < monRSA.NbActes; i++)
                {
                    monRSA.ListCCAM = monRSA.ListCCAM + ligneRSA.Substring(debutActes + i * 24, 11) + ";";
                    if (!monRSA.SejourAnesth && ligneRSA.Substring(debutActes + i * 24, 11).EndsWith("001"))
                    {
                        monRSA.SejourAnesth = true;
                    }
                    if (!monRSA.SejourRcp && "TMPA011REA034REP001".Contains(ligneRSA.Substring(debutActes + i * 24, 8).Trim()))
                    {
                        monRSA.SejourRcp = true;
                    }
                }
                // GLQE003 sets both HasTrsProcedure and HasIraProcedure, because both tests search
                // ListCCAM.
                monRSA.HasTrsProcedure = false;
                if (monRSA.ListCCAM.Contains("GLQE003") || monRSA.ListCCAM.Contains("GLQE005") || monRSA.ListCCAM.Contains("GLQE006"))
                {
                    monRSA.HasTrsProcedure = true;
                }

                monRSA.HasIraProcedure = false;
                if (monRSA.ListCCAM.Contains("EBLA003") || monRSA.ListCCAM.Contains("GLQE003") || monRSA.ListCCAM.Contains("GLQP003"))
                {
                    monRSA.HasIraProcedure = true;
                }

                // Upper-cased 7-character codes, compared below by exact equality.
                monRSA.TypeActe = new List<string>();
                for (int i = 0; i < monRSA.NbActes; i++)
                {
                    monRSA.TypeActe.Add(ligneRSA.Substring(debutActes + i * 24, 7).ToUpper());
                }

                // ActeCCAM follows the fixed order of the Tools tests and stays null when none is
                // found.
                if (monRSA.TypeActe.Contains(Tools.CodeActeMa009))
                {
                    monRSA.ActeCCAM = Tools.CodeActeMa009 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeMc007))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeMc007 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeA001))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeA001 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeC003))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeC003 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeFa011))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeFa011 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeFc018))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeFc018 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeFa001))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeFa001 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeFc004))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeFc004 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeGa009))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeGa009 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeGc027))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeGc027 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeMa010))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeMa010 + ";";
                }
                if (monRSA.TypeActe.Contains(Tools.CodeActeMc006))
                {
                    monRSA.ActeCCAM = monRSA.ActeCCAM + Tools.CodeActeMc006 + ";";
                }
                // In this layout ixDiag + 14 and ixDiag + 20 are the DP and DR positions of each
                // 60-character block.
                if (!monRSA.SejourHPP)
                {
                    // With no supplements, ixDiag is 252 for RUM 0 and 312 for RUM 1.
                    int ixDiag = ixTypeUM + nbIndiceSupREP * 7 + nbSupReaForfaitaire * 2 + 14;
                    for (int i = 0; i < nbRum; i++)
                    {
                        monRSA.SejourHPP = ligneRSA.Substring(ixDiag + i * increUM, 6).StartsWith("O04") || ligneRSA.Substring(ixDiag + i * increUM, 6).StartsWith("Z350") ||
                            ligneRSA.Substring(ixDiag + 6 + i * increUM, 6).StartsWith("O04") || ligneRSA.Substring(ixDiag + 6 + i * increUM, 6).StartsWith("Z350");
                        // Stops at the first RUM whose DP or DR starts with O04 or Z350, so later
                        // RUMs cannot reset the flag.
                        if (monRSA.SejourHPP)
                        {
                            break;
                        }
                    }
                }

                // No FINESS guard applies: the record is returned whatever FinessGeo holds,
                // including null when there are no RUMs.
                return monRSA;
            }
            catch
            {
                throw;
            }
        }





        /// <summary>
        /// Verification de la présence d'un RSA dans list de RSA
        /// </summary>
        /// <param name="listeRSA"></param>
        /// <returns></returns>
        public bool VerifRsaDansList(List<DischargeRecord> listeRSA)
        {
            // Matches on IndexRSA only, so a record with the same index but different other fields
            // counts as present. An empty list gives false, and listeRSA must not be null.
            return listeRSA.Exists(f => f.IndexRSA == IndexRSA);
        }
    }
}
