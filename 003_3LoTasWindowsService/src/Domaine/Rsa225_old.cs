/*
 * Turns one fixed-width RSA text line into an Rsa225_old object, then decides whether to keep it.
 * Every parser reads the same fixed header columns, then walks a variable area that starts at
 * column 238. That area holds RUM blocks of 60 characters, then diagnosis entries of 6, then CCAM
 * entries of 24, and their offsets depend on counts read from the header. The parsers differ in
 * which RUM supplies FinessGeo, TypeUm and TopUHCD, and in whether the object is returned or null.
 * VerifRsaDansList then compares parsed objects by IndexRSA.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUATEVIA.UtilsLoTas;

namespace Quatevia.Lotas.Domaine
{        
    /// <summary>
    /// Holds the values read from one RSA line and checks nothing on assignment. Each field keeps
    /// its CLR default until a parser sets it, so TypeUm, RelatedDiagnosisRum and ActeCCAM start as
    /// null; the parsers build them with +=, and string concatenation treats null as empty.
    /// </summary>
    public class Rsa225_old
    {
        #region Champs

        /// <summary>
        /// DateSortie, DateEntree, NumeroRSS, NumeroAdministratif, NumeroIPP and the other fields
        /// not named in the parsers are never filled by this class; they keep whatever a caller
        /// assigns through the properties.
        /// </summary>
        private string dateSortie;
        private string dateEntree;
        private string numeroRSS;
        private string numeroAdministratif;
        private string numeroIPP;
        private int nTas;
        private int indexRSA;
        private string ghmGenrsa;
        private string finessGeo;
        private int ageEnAnnee;
        private int ageEnJour;
        private int moisSortie;
        private int anneeSortie;
        private string modeEntree;
        private string provenance;
        private string modeSortie;
        private string typeSejour;
        private int dureeSejour;
        private string dp;
        private int nbActes;
        private string sexe;
        private bool sejourMultirum;
        private string destination;
        /// <summary>
        /// Backing field for IsDeath; the getter overwrites it from ModeSortie on every read, so a
        /// value stored through the setter does not survive the next get.
        /// </summary>
        private bool destinationDecede;
        /// <summary>
        /// Filled as a '#'-joined string of 11-character CCAM slices, one per act, for example
        /// "AAAA001xxxx#BBBB002yyyy#" for two acts.
        /// </summary>
        private string listCCAM;
        private string activiteMco;
        private bool matPrem2j;
        private bool reaPrem2j;
        private bool siPrem2j;
        private bool spPrem2j;
        private bool scPrem2j;
        private bool zsPrem2j;
        private string typeTas;
        private string dr;
        private string drOBE;
        private int nbSupNN1;
        private int nbSupNN2;
        private int nbSupNN3;
        private int nbSupREP;
        private bool topUhcd;
        private int litSoinsPalliatifs;
        private bool sejourAccouch;
        private bool sejourHPP;
        private bool sejourAnesth;
        private bool sejRcp;
        /// <summary>
        /// numSej and typeTas are exposed through properties but no parser here assigns them.
        /// </summary>
        private string numSej;
        private int nbRum;
        private string typeUm;
        private int nbSeances;
        private bool typeUm1erP;
        private string dpRum;
        private string listDas;
        private string listDasOBE;
        private string drRum;

        private bool trs;
        private bool ira;
        private bool topAdmissionMaisondeNaissance;
        private bool topRadiationPartielleAvastin;
        private bool topRadiationPartielleAlimta;
        private int typeDeGénérationAutomatiqueDuRSA;
        private string gHSSiNonPriseEnCompteDeInnovation;
        private int nombreIVGAnterieures;
        private int anneeIVGPrécédente;
        /// <summary>
        /// Stored under this name but exposed as NSequentielRUMAyantFourniLeDP; all parsers read it
        /// from columns 200-201.
        /// </summary>
        private int sequentielRepondantFourniLeGHM;
        private string acteCCAM;
        private bool topGHSMinore;
        /// <summary>
        /// Backing list for TypeActe. Each parser replaces it with a new list, one 7-character
        /// uppercased entry per act, in line order.
        /// </summary>
        private List<string> listTypeActes;
        #endregion

        #region Propriete
        public string DateSortie
        {
            get
            {
                return this.dateSortie;
            }

            set
            {
                this.dateSortie = value;
            }
        }

        public string DateEntree
        {
            get
            {
                return this.dateEntree;
            }

            set
            {
                this.dateEntree = value;
            }
        }

        public string NumeroRSS
        {
            get
            {
                return this.numeroRSS;
            }

            set
            {
                this.numeroRSS = value;
            }
        }

        public string NumeroAdministratif
        {
            get
            {
                return this.numeroAdministratif;
            }

            set
            {
                this.numeroAdministratif = value;
            }
        }

        public string NumeroIPP
        {
            get
            {
                return this.numeroIPP;
            }

            set
            {
                this.numeroIPP = value;
            }
        }

        public int NTas
        {
            get
            {
                return this.nTas;
            }

            set
            {
                this.nTas = value;
            }
        }

        /// <summary>
        /// Parsed from columns 12-21. ParseLigneRSA_ATBIR_PCC filters on it and VerifRsaDansList
        /// compares on it.
        /// </summary>
        public int IndexRSA
        {
            get
            {
                return this.indexRSA;
            }

            set
            {
                this.indexRSA = value;
            }
        }

        /// <summary>
        /// The 6 characters at columns 41-46, uppercased. MatPrem2j is derived from its prefix.
        /// </summary>
        public string GhmGenrsa
        {
            get
            {
                return this.ghmGenrsa;
            }

            set
            {
                this.ghmGenrsa = value;
            }
        }

        /// <summary>
        /// Set only by the parsers, from the 9 characters at offset +5 of a RUM block. Which RUM
        /// supplies it differs by parser. Three parsers compare it with the requested value before
        /// returning.
        /// </summary>
        public string FinessGeo
        {
            get
            {
                return this.finessGeo;
            }

            set
            {
                this.finessGeo = value;
            }
        }

        public int AgeEnAnnee
        {
            get
            {
                return this.ageEnAnnee;
            }

            set
            {
                this.ageEnAnnee = value;
            }
        }

        public int AgeEnJour
        {
            get
            {
                return this.ageEnJour;
            }

            set
            {
                this.ageEnJour = value;
            }
        }

        public int MoisSortie
        {
            get
            {
                return this.moisSortie;
            }

            set
            {
                this.moisSortie = value;
            }
        }

        public int AnneeSortie
        {
            get
            {
                return this.anneeSortie;
            }

            set
            {
                this.anneeSortie = value;
            }
        }

        public string ModeEntree
        {
            get
            {
                return this.modeEntree;
            }

            set
            {
                this.modeEntree = value;
            }
        }

        public string Provenance
        {
            get
            {
                return this.provenance;
            }

            set
            {
                this.provenance = value;
            }
        }

        public string ModeSortie
        {
            get
            {
                return this.modeSortie;
            }

            set
            {
                this.modeSortie = value;
            }
        }

        public string TypeSejour
        {
            get
            {
                return this.typeSejour;
            }

            set
            {
                this.typeSejour = value;
            }
        }

        public int DureeSejour
        {
            get
            {
                return this.dureeSejour;
            }

            set
            {
                this.dureeSejour = value;
            }
        }


        /// <summary>
        /// Columns 202-207, uppercased; the backing field is named dp.
        /// </summary>
        public string PrincipalDiagnosis
        {
            get
            {
                return this.dp;
            }

            set
            {
                this.dp = value;
            }
        }

        /// <summary>
        /// Read from columns 218-222. It drives the CCAM loops, so a count larger than the acts
        /// actually present makes Substring read past the line and throw.
        /// </summary>
        public int NbActes
        {
            get
            {
                return this.nbActes;
            }

            set
            {
                this.nbActes = value;
            }
        }

        /// <summary>
        /// The parsers map a "1" in column 58 to "H" and any other character, blank included, to
        /// "F".
        /// </summary>
        public string Sexe
        {
            get
            {
                return this.sexe;
            }

            set
            {
                this.sexe = value;
            }
        }

        /// <summary>
        /// True when NbRum is above 1; zero or one RUM gives false.
        /// </summary>
        public bool SejourMultirum
        {
            get
            {
                return this.sejourMultirum;
            }

            set
            {
                this.sejourMultirum = value;
            }
        }

        public string Destination
        {
            get
            {
                return this.destination;
            }

            set
            {
                this.destination = value;
            }
        }

        /// <summary>
        /// Computed on each get as ModeSortie == "9", so it follows ModeSortie rather than any
        /// value set directly. With ModeSortie null the comparison is false, so it returns false.
        /// </summary>
        public bool IsDeath
        {
            get
            {
                destinationDecede = (this.ModeSortie == "9");
                return this.destinationDecede;
            }

            set
            {
                this.destinationDecede = value;
            }
        }

        /// <summary>
        /// '#'-joined 11-character act slices; TRS and IRA are found by substring search in this
        /// string.
        /// </summary>
        public string ListCCAM
        {
            get
            {
                return this.listCCAM;
            }

            set
            {
                this.listCCAM = value;
            }
        }

        public string ActiviteMco
        {
            get
            {
                return this.activiteMco;
            }

            set
            {
                this.activiteMco = value;
            }
        }

        /// <summary>
        /// True when GhmGenrsa starts with "28Z16".
        /// </summary>
        public bool MatPrem2j
        {
            get
            {
                return this.matPrem2j;
            }

            set
            {
                this.matPrem2j = value;
            }
        }

        /// <summary>
        /// ReaPrem2j, SiPrem2j, SpPrem2j, ScPrem2j and ZsPrem2j become true when the accumulated
        /// TypeUm contains "0004", "0002", "0001", "0005" and "0000" respectively. Only the RUMs
        /// allowed by the j &lt; 2 &amp;&amp; r &lt; 2 test in each parser are checked.
        /// </summary>
        public bool ReaPrem2j
        {
            get
            {
                return this.reaPrem2j;
            }

            set
            {
                this.reaPrem2j = value;
            }
        }

        public bool SiPrem2j
        {
            get
            {
                return this.siPrem2j;
            }

            set
            {
                this.siPrem2j = value;
            }
        }

        public bool SpPrem2j
        {
            get
            {
                return this.spPrem2j;
            }

            set
            {
                this.spPrem2j = value;
            }
        }

        public bool ScPrem2j
        {
            get
            {
                return this.scPrem2j;
            }

            set
            {
                this.scPrem2j = value;
            }
        }

        public bool ZsPrem2j
        {
            get
            {
                return this.zsPrem2j;
            }

            set
            {
                this.zsPrem2j = value;
            }
        }

        public string TypeTas
        {
            get
            {
                return this.typeTas;
            }

            set
            {
                this.typeTas = value;
            }
        }

        /// <summary>
        /// The raw 6 characters at columns 208-213, uppercased; the backing field is named dr.
        /// </summary>
        public string RelatedDiagnosis
        {
            get
            {
                return this.dr;
            }

            set
            {
                this.dr = value;
            }
        }

        /// <summary>
        /// Holds the same columns 208-213 as RelatedDiagnosis, not uppercased, but only when they
        /// start with "UHCD" in any case; otherwise it is the empty string.
        /// </summary>
        public string DrOBE
        {
            get
            {
                return this.drOBE;
            }

            set
            {
                this.drOBE = value;
            }
        }

        public int NbSupNN1
        {
            get
            {
                return this.nbSupNN1;
            }

            set
            {
                this.nbSupNN1 = value;
            }
        }

        public int NbSupNN2
        {
            get
            {
                return this.nbSupNN2;
            }

            set
            {
                this.nbSupNN2 = value;
            }
        }

        public int NbSupNN3
        {
            get
            {
                return this.nbSupNN3;
            }

            set
            {
                this.nbSupNN3 = value;
            }
        }

        public int NbSupREP
        {
            get
            {
                return this.nbSupREP;
            }

            set
            {
                this.nbSupREP = value;
            }
        }

        /// <summary>
        /// Filled differently by each parser: from a "0000" code in one RUM, from the same test
        /// plus a single RUM, or from the first two characters of TypeUm being "42".
        /// </summary>
        public bool TopUHCD
        {
            get
            {
                return this.topUhcd;
            }

            set
            {
                this.topUhcd = value;
            }
        }

        public int LitSoinsPalliatifs
        {
            get
            {
                return this.litSoinsPalliatifs;
            }

            set
            {
                this.litSoinsPalliatifs = value;
            }
        }

        /// <summary>
        /// True when any diagnosis entry starts with "Z37". The test is case-sensitive on the raw
        /// text.
        /// </summary>
        public bool SejourAccouch
        {
            get
            {
                return this.sejourAccouch;
            }

            set
            {
                this.sejourAccouch = value;
            }
        }

        /// <summary>
        /// True when a diagnosis entry starts with "Z512" or "Z515". If none does, the two
        /// 6-character diagnosis fields of each RUM block are scanned too.
        /// </summary>
        public bool SejourHPP
        {
            get
            {
                return this.sejourHPP;
            }

            set
            {
                this.sejourHPP = value;
            }
        }

        /// <summary>
        /// True when at least one 11-character act slice ends with "01".
        /// </summary>
        public bool SejourAnesth
        {
            get
            {
                return this.sejourAnesth;
            }

            set
            {
                this.sejourAnesth = value;
            }
        }

        /// <summary>
        /// True when a trimmed 8-character act slice occurs as a substring of a fixed literal
        /// inside the parsers.
        /// </summary>
        public bool SejRcp
        {
            get
            {
                return this.sejRcp;
            }

            set
            {
                this.sejRcp = value;
            }
        }

        public string NumSej
        {
            get
            {
                return this.numSej;
            }

            set
            {
                this.numSej = value;
            }
        }

        /// <summary>
        /// Parsed from columns 50-51. It gives the number of 60-character RUM blocks and therefore
        /// shifts every later offset in the line.
        /// </summary>
        public int NbRum
        {
            get
            {
                return this.nbRum;
            }

            set
            {
                this.nbRum = value;
            }
        }

        public int NbSeances
        {
            get
            {
                return this.nbSeances;
            }

            set
            {
                this.nbSeances = value;
            }
        }

        /// <summary>
        /// A '#'-separated list of 4-character codes, two per RUM visited, taken from offsets +40
        /// and +50 of each RUM block. With one RUM it looks like "abcd#efgh#"; TypeUm1erP reads its
        /// fourth character.
        /// </summary>
        public string TypeUm
        {
            get
            {
                return this.typeUm;
            }

            set
            {
                this.typeUm = value;
            }
        }

        /// <summary>
        /// True when the fourth character of TypeUm, the last character of the first code it holds,
        /// is "2".
        /// </summary>
        public bool TypeUm1erP
        {
            get
            {
                return this.typeUm1erP;
            }

            set
            {
                this.typeUm1erP = value;
            }
        }


        /// <summary>
        /// Concatenated 6-character entries from offset +14 of each visited RUM. Only
        /// ParseLigneRSA_ATBIR_PCC puts "#" between them.
        /// </summary>
        public string PrincipalDiagnosisRum
        {
            get
            {
                return this.dpRum;
            }

            set
            {
                this.dpRum = value;
            }
        }

        /// <summary>
        /// True when ListCCAM contains JQGD002, JQGD003 or JQGD004.
        /// </summary>
        public bool TRS
        {
            get
            {
                return this.trs;
            }

            set
            {
                this.trs = value;
            }
        }

        /// <summary>
        /// True when ListCCAM contains JPJD001, JPJD002 or JPJD003.
        /// </summary>
        public bool IRA
        {
            get
            {
                return this.ira;
            }

            set
            {
                this.ira = value;
            }
        }

        /// <summary>
        /// Every diagnosis entry, 6 characters each, each followed by "#", in line order.
        /// </summary>
        public string ListDas
        {
            get
            {
                return this.listDas;
            }

            set
            {
                this.listDas = value;
            }
        }

        /// <summary>
        /// Starts with DrOBE plus "#" when DrOBE is non-empty, then gets each diagnosis entry
        /// starting with "UHCD", each followed by "#".
        /// </summary>
        public string ListDasOBE
        {
            get
            {
                return this.listDasOBE;
            }

            set
            {
                this.listDasOBE = value;
            }
        }


        /// <summary>
        /// Built like PrincipalDiagnosisRum from offset +20 of each visited RUM. Its field is never
        /// reset, so it starts null and the first += makes it a string.
        /// </summary>
        public string RelatedDiagnosisRum
        {
            get
            {
                return this.drRum;
            }

            set
            {
                this.drRum = value;
            }
        }

        public bool TopAdmissionMaisondeNaissance
        {
            get
            {
                return this.topAdmissionMaisondeNaissance;
            }

            set
            {
                this.topAdmissionMaisondeNaissance = value;
            }
        }

        public bool TopRadiationPartielleAvastin
        {
            get
            {
                return this.topRadiationPartielleAvastin;
            }

            set
            {
                this.topRadiationPartielleAvastin = value;
            }
        }

        public bool TopRadiationPartielleAlimta
        {
            get
            {
                return this.topRadiationPartielleAlimta;
            }

            set
            {
                this.topRadiationPartielleAlimta = value;
            }
        }


        public bool TopGHSMinore
        {
            get
            {
                return this.topGHSMinore;
            }

            set
            {
                this.topGHSMinore = value;
            }
        }


        public int TypeDeGenerationAutomatiqueDuRSA
        {
            get
            {
                return this.typeDeGénérationAutomatiqueDuRSA;
            }

            set
            {
                this.typeDeGénérationAutomatiqueDuRSA = value;
            }
        }

        public string GHSSiNonPriseEnCompteDeInnovation
        {
            get
            {
                return this.gHSSiNonPriseEnCompteDeInnovation;
            }

            set
            {
                this.gHSSiNonPriseEnCompteDeInnovation = value;
            }
        }

        public int NombreIVGAnterieures
        {
            get
            {
                return this.nombreIVGAnterieures;
            }

            set
            {
                this.nombreIVGAnterieures = value;
            }
        }

        public int AnneeIVGPrécédente
        {
            get
            {
                return this.anneeIVGPrécédente;
            }

            set
            {
                this.anneeIVGPrécédente = value;
            }
        }

        /// <summary>
        /// The RUM sequence number from columns 200-201. ParseLigneRSADPA and
        /// ParseLigneRSA_ATBIR_PCC subtract 1 from it to get the zero-based RUM index they use.
        /// </summary>
        public int NSequentielRUMAyantFourniLeDP
        {
            get
            {
                return this.sequentielRepondantFourniLeGHM;
            }

            set
            {
                this.sequentielRepondantFourniLeGHM = value;
            }
        }

        /// <summary>
        /// The '#'-joined subset of the Tools.CodeActe* codes found in TypeActe, always in the
        /// fixed order of the parser checks. It stays null when none is present.
        /// </summary>
        public string ActeCCAM
        {
            get
            {
                return this.acteCCAM;
            }

            set
            {
                this.acteCCAM = value;
            }
        }

        /// <summary>
        /// Returns the list itself, not a copy, so changes made by a caller show in the object.
        /// </summary>
        public List<string> TypeActe
        {
            get { return listTypeActes; }
            set { listTypeActes = value; }
        }
        #endregion

        #region Methode


        /// <summary>
        /// Leaves every field at its default. The parsers fill the object through the properties
        /// only.
        /// </summary>
        public Rsa225_old()
        {
        }

        /// <summary>
        /// Parses a line and keeps it only when the first RUM's 9-character FinessGeo equals
        /// sFinessGeo; otherwise it returns null. Its flags are built from RUM 0 and, subject to
        /// the j test, RUM 1, while PrincipalDiagnosisRum, RelatedDiagnosisRum and TypeUm take
        /// every RUM. A line shorter than the computed offsets makes Substring throw
        /// ArgumentOutOfRangeException, which is rethrown.
        /// </summary>
        public static Rsa225_old ParseLigneRSA(String sFinessGeo, String ligneRSA)
        {

            try
            {
                // Start of the variable area: optional 2-character entries (nAutodef), then
                // 7-character entries (nListDas), then the RUM blocks, then the diagnoses, then
                // the acts.
                int posDebutTas = 238;
                // Each RUM block is 60 characters. Inside a block the parser reads offset +5 (9
                // chars), +14 and +20 (6 chars each), +36 (4 chars, added into j), and +40 and +50
                // (4 chars each).
                int lenUM = 60;
                // Width of one diagnosis entry; the same value gives the width of the two
                // diagnosis fields read from each RUM block.
                int lenDas = 6;
                // Width of each nListDas entry; these entries are only skipped, never read.
                int lenListDas = 7;
                // Stride between acts. Only the first 11 characters (ListCCAM), 8 (SejRcp test) or
                // 7 (TypeActe) of each are read.
                int lenCCAM = 24;
                // Filled step by step. Later steps read properties set earlier (NbRum, DrOBE,
                // TypeUm, ListCCAM, TypeActe, SejourHPP), so the order of the assignments below
                // matters.
                Rsa225_old result = new Rsa225_old();

                // Traitement en TAS **************************************
                result.IndexRSA = UtilsLoTas.ConvertInteger(ligneRSA.Substring(12, 10), 0);
                // Uppercased so the "28Z16" prefix test on MatPrem2j does not depend on letter
                // case.
                result.GhmGenrsa = ligneRSA.Substring(41, 6).ToUpper();
                result.NbRum = UtilsLoTas.ConvertInteger(ligneRSA.Substring(50, 2), 0);
                // Same columns as NbRum. The offset formulas use nRum while the RUM loop uses
                // NbRum; both hold the same number.
                int nRum = UtilsLoTas.ConvertInteger(ligneRSA.Substring(50, 2), 0);
                result.AgeEnAnnee = UtilsLoTas.ConvertInteger(ligneRSA.Substring(52, 3), 0);
                result.AgeEnJour = UtilsLoTas.ConvertInteger(ligneRSA.Substring(55, 3), 0);
                // Only the exact character "1" gives "H"; a blank or any other value gives "F".
                result.Sexe = (ligneRSA.Substring(58, 1) == "1") ? "H" : "F";
                result.ModeEntree = ligneRSA.Substring(59, 1);
                result.Provenance = ligneRSA.Substring(60, 1);
                // MoisSortie passes 13 and AnneeSortie passes 2050 as the second argument of
                // ConvertInteger, where most numeric fields here pass 0.
                result.MoisSortie = UtilsLoTas.ConvertInteger(ligneRSA.Substring(61, 2), 13);
                result.AnneeSortie = UtilsLoTas.ConvertInteger(ligneRSA.Substring(63, 4), 2050);
                result.ModeSortie = ligneRSA.Substring(67, 1);
                result.Destination = ligneRSA.Substring(68, 1);
                result.TypeSejour = ligneRSA.Substring(69, 1).ToUpper();
                result.DureeSejour = UtilsLoTas.ConvertInteger(ligneRSA.Substring(70, 4), 0);
                // Passes 1, not 0, as the second argument of ConvertInteger.
                result.NbSeances = UtilsLoTas.ConvertInteger(ligneRSA.Substring(88, 2), 1);
                // Each Top* flag is true only for the exact character "1" in its column; a blank
                // or any other character gives false.
                result.TopAdmissionMaisondeNaissance = ligneRSA.Substring(102, 1) == "1" ? true : false;
                result.TopRadiationPartielleAvastin = ligneRSA.Substring(103, 1) == "1" ? true : false;
                result.TopRadiationPartielleAlimta = ligneRSA.Substring(104, 1) == "1" ? true : false;
                result.TopGHSMinore = ligneRSA.Substring(106, 1) == "1" ? true : false;
                // Count of 2-character entries at the start of the variable area. Each one moves
                // every later offset by 2.
                int nAutodef = UtilsLoTas.ConvertInteger(ligneRSA.Substring(108, 1), 0);
                // Count of 7-character entries before the RUM blocks. Each one moves every later
                // offset by 7.
                int nListDas = UtilsLoTas.ConvertInteger(ligneRSA.Substring(130, 1), 0);
                result.TypeDeGenerationAutomatiqueDuRSA = UtilsLoTas.ConvertInteger(ligneRSA.Substring(132, 1), 0);
                // Kept as the raw 4 characters from columns 133-136, without trimming or
                // conversion.
                result.GHSSiNonPriseEnCompteDeInnovation = (ligneRSA.Substring(133, 4));

                result.NbSupNN1 = UtilsLoTas.ConvertInteger(ligneRSA.Substring(161, 3), 0);
                result.NbSupNN2 = UtilsLoTas.ConvertInteger(ligneRSA.Substring(164, 3), 0);
                result.NbSupNN3 = UtilsLoTas.ConvertInteger(ligneRSA.Substring(167, 3), 0);
                result.NbSupREP = UtilsLoTas.ConvertInteger(ligneRSA.Substring(170, 3), 0);
                // Passes 2 as the second argument of ConvertInteger.
                result.LitSoinsPalliatifs = UtilsLoTas.ConvertInteger(ligneRSA.Substring(173, 1), 2);
                result.NSequentielRUMAyantFourniLeDP = UtilsLoTas.ConvertInteger(ligneRSA.Substring(200, 2), 0);
                result.PrincipalDiagnosis = ligneRSA.Substring(202, 6).ToUpper();
                result.RelatedDiagnosis = ligneRSA.Substring(208, 6).ToUpper();
                // The test uppercases the slice but the stored value does not. For example
                // "uhcd12" passes and is stored as "uhcd12", while RelatedDiagnosis holds
                // "UHCD12".
                result.DrOBE = ligneRSA.Substring(208, 6).ToUpper().StartsWith("UHCD") ? ligneRSA.Substring(208, 6) : "";
                // Number of 6-character diagnosis entries after the RUM blocks. It also shifts the
                // start of the act area.
                int nAssDia = UtilsLoTas.ConvertInteger(ligneRSA.Substring(214, 4), 0);
                // Must be set before the act loops, which use it as their bound.
                result.NbActes = UtilsLoTas.ConvertInteger(ligneRSA.Substring(218, 5), 0);
                // Seeds ListDasOBE before the diagnosis loop appends to it, so DrOBE, when
                // present, is always its first entry.
                result.ListDasOBE = result.DrOBE != string.Empty ? result.DrOBE + "#" : "";

                // Running total of the 4-character field at +36 of each RUM visited so far. The
                // prem2j checks run only while it is below 2.
                int j = 0;
                // Depends on GhmGenrsa having been uppercased above.
                result.MatPrem2j = result.GhmGenrsa.StartsWith("28Z16");
                result.SejourMultirum = result.NbRum > 1;
                // The five prem2j flags start false so the loop below can only turn them on with
                // ||.
                result.ReaPrem2j = false;
                result.SiPrem2j = false;
                result.SpPrem2j = false;
                result.ScPrem2j = false;
                result.ZsPrem2j = false;
                // Initialised to empty so the diagnosis loop's += produces no leading text.
                result.ListDas = string.Empty;
                result.SejourAnesth = false;
                result.SejRcp = false;

                // Debut des UM en nombre variable au format 60 car
                int posDebCCAM = (nRum * lenUM) + (nListDas * lenListDas) + (nAutodef * 2) + (nAssDia * lenDas) + posDebutTas + 3;
                // Worked example with nRum 2, nListDas 1, nAutodef 1 and nAssDia 3: posDebDas =
                // 238 + 2 + 7 + 120 = 367 and posDebCCAM = 120 + 7 + 2 + 18 + 238 + 3 = 388. The
                // diagnoses end at 367 + 18 = 385, so the first act starts 3 characters after the
                // last diagnosis.
                int posDebDas = posDebutTas + (nAutodef * 2) + (nListDas * lenListDas) + (nRum * lenUM);
                // Reset to empty; RelatedDiagnosisRum and TypeUm are not reset, so they start null
                // on a new object.
                result.PrincipalDiagnosisRum = string.Empty;
                // Every RUM adds to the diagnosis and TypeUm strings, but only RUM 0 can set
                // FinessGeo. With NbRum 0 the loop does not run, FinessGeo stays null and the
                // method returns null unless sFinessGeo is null too.
                for (int r = 0; r < result.NbRum; r++)
                {
                    // RUM r starts at 238 + 7*nListDas + 2*nAutodef + 60*r. With nListDas 1,
                    // nAutodef 1 and r 1 that is 307, so this reads 321-326; entries are joined
                    // with no separator.
                    result.PrincipalDiagnosisRum += ligneRSA.Substring(posDebutTas + 14 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 6);
                    result.RelatedDiagnosisRum += ligneRSA.Substring(posDebutTas + 20 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 6);
                    // The code at +40 goes in first and the one at +50 second, so TypeUm holds two
                    // 4-character codes per RUM, each followed by "#".
                    result.TypeUm += ligneRSA.Substring(posDebutTas + 40 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 4) + "#";
                    result.TypeUm += ligneRSA.Substring(posDebutTas + 50 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 4) + "#";
                    // j is added only after this test, so for RUM r it holds the sum from RUMs
                    // before r. If RUM 0's +36 field converts to 3, then j is 3 and RUM 1 is
                    // skipped. Contains looks at the whole accumulated TypeUm, so RUM 1's test
                    // also sees RUM 0's codes.
                    if (j < 2 && r < 2)
                    {
                        // certains prem2j ou sinpréadm ne sont pas pris en compte en sémeio sur les 2 premiers RSS
                        result.ReaPrem2j = result.ReaPrem2j || result.TypeUm.Contains("0004");
                        // Each flag uses || so a flag set by RUM 0 stays set, whatever RUM 1
                        // holds.
                        result.SiPrem2j = result.SiPrem2j || result.TypeUm.Contains("0002");
                        result.SpPrem2j = result.SpPrem2j || result.TypeUm.Contains("0001");
                        result.ScPrem2j = result.ScPrem2j || result.TypeUm.Contains("0005");
                        result.ZsPrem2j = result.ZsPrem2j || result.TypeUm.Contains("0000");
                    }
                    // Must come after the prem2j test, because that test needs the total from
                    // earlier RUMs only.
                    j += UtilsLoTas.ConvertInteger(ligneRSA.Substring(posDebutTas + 36 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 4), 0);
                    // Only RUM 0 is compared. If its 9 characters differ from sFinessGeo,
                    // FinessGeo stays null and the final check returns null for this line.
                    if (r == 0 && ligneRSA.Substring(posDebutTas + 5 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 9) == sFinessGeo)
                    {
                        result.FinessGeo = ligneRSA.Substring(posDebutTas + 5 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 9);
                        // At r == 0, TypeUm holds only RUM 0's two codes, so index 3 is the last
                        // character of the code at +40 (line offset +43). "abc2#..." gives true.
                        result.TypeUm1erP = result.TypeUm.Substring(3, 1) == "2" ? true : false; // 4 car d'UMCD
                        // True if either of RUM 0's two codes is "0000", since only those are in
                        // TypeUm at this point.
                        result.TopUHCD = result.TypeUm.Contains("0000") ? true : false;
                    }

                }
                // Liste DAs
                for (int i = 0; i < nAssDia; i++)
                {
                    // Appends every diagnosis, whatever its content.
                    result.ListDas += ligneRSA.Substring(posDebDas + (i * lenDas), 6) + "#";
                    // Case-insensitive test. The raw slice is appended, matching how DrOBE is
                    // stored.
                    if (ligneRSA.Substring(posDebDas + (i * lenDas), 6).ToUpper().StartsWith("UHCD"))
                    {
                        result.ListDasOBE += ligneRSA.Substring(posDebDas + (i * lenDas), 6) + "#";

                    }
                }

                // Acc si DAs en Z37
                for (int i = 0; i < nAssDia; i++)
                {
                    // The assignment repeats on every pass and stops at the first true. The final
                    // value is therefore true if any diagnosis starts with "Z37", and it stays at
                    // its default false when nAssDia is 0.
                    result.SejourAccouch = ligneRSA.Substring(posDebDas + (i * lenDas), lenDas).StartsWith("Z37");
                    if (result.SejourAccouch)
                        break;
                }

                // HP/HPM
                for (int i = 0; i < nAssDia; i++)
                {
                    // Same pattern as SejourAccouch: stops at the first diagnosis starting with
                    // "Z512" or "Z515". The RUM scan further down runs only when this leaves
                    // false.
                    result.SejourHPP = ligneRSA.Substring(posDebDas + (i * lenDas), lenDas).StartsWith("Z512") ||
                                       ligneRSA.Substring(posDebDas + (i * lenDas), lenDas).StartsWith("Z515");
                    if (result.SejourHPP)
                        break;
                }

                // Liste des actes CCAM
                result.ListCCAM = string.Empty;
                // Acts are read from posDebCCAM with a 24-character stride. Act k starts at
                // posDebCCAM + 24k, so with posDebCCAM 388 the second act starts at 412.
                for (int k = 0; k < result.NbActes; k++)
                {
                    // Keeps the first 11 characters of each act slot, so TRS and IRA below can
                    // search them as substrings.
                    result.ListCCAM += ligneRSA.Substring(posDebCCAM + (k * lenCCAM), 11) + "#";
                    // Once true it is not tested again. Any act whose 11-character slice ends in
                    // "01" sets it.
                    if (!result.SejourAnesth && ligneRSA.Substring(posDebCCAM + (k * lenCCAM), 11).EndsWith("01"))
                        result.SejourAnesth = true;
                    // The trimmed 8-character slice is searched for inside the literal, not the
                    // other way round. A slice that trims to the empty string also matches,
                    // because every string contains the empty string.
                    if (!result.SejRcp && "JKFA,,,, 004.,,,, JKHA,,,, 003.,,,, JKHA,,,, 005."
                          .Contains(ligneRSA.Substring(posDebCCAM + (k * lenCCAM), 8).Trim()))
                        result.SejRcp = true;
                }
                // TRS
                result.TRS = false;
                // Runs after the act loop because it searches the completed ListCCAM string.
                if (result.ListCCAM.Contains("JQGD002") || result.ListCCAM.Contains("JQGD003") || result.ListCCAM.Contains("JQGD004"))
                    result.TRS = true;
                // IRA
                result.IRA = false;
                //JPJD001,,,, JPJD002,,,, JPJD003
                if (result.ListCCAM.Contains("JPJD001") || result.ListCCAM.Contains("JPJD002") || result.ListCCAM.Contains("JPJD003"))
                    result.IRA = true;


                // A new list replaces any previous one; entries are 7-character prefixes,
                // uppercased, in line order.
                result.TypeActe = new List<string>();
                for (int k = 0; k < result.NbActes; k++)
                {
                    // Same act slots as ListCCAM, but only the first 7 characters are kept.
                    result.TypeActe.Add(ligneRSA.Substring(posDebCCAM + (k * lenCCAM), 7).ToUpper());
                }
                // List.Contains compares whole entries, so each Tools code is added to ActeCCAM at
                // most once, however often it occurs. Its position follows these checks, not the
                // order of the acts.
                if (result.TypeActe.Contains(Tools.CodeActeMa009))
                {
                    // Uses = while the following checks use +=. On a fresh object the result is
                    // the same, because ActeCCAM starts null.
                    result.ActeCCAM = Tools.CodeActeMa009 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeMc007))
                {
                    result.ActeCCAM += Tools.CodeActeMc007 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeA001))
                {
                    result.ActeCCAM += Tools.CodeActeA001 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeC003))
                {
                    result.ActeCCAM += Tools.CodeActeC003 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeFa011))
                {
                    result.ActeCCAM += Tools.CodeActeFa011 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeFc018))
                {
                    result.ActeCCAM += Tools.CodeActeFc018 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeFa001))
                {
                    result.ActeCCAM += Tools.CodeActeFa001 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeFc004))
                {
                    result.ActeCCAM += Tools.CodeActeFc004 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeGa009))
                {
                    result.ActeCCAM += Tools.CodeActeGa009 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeGc027))
                {
                    result.ActeCCAM += Tools.CodeActeGc027 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeMa010))
                {
                    result.ActeCCAM += Tools.CodeActeMa010 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeMc006))
                {
                    result.ActeCCAM += Tools.CodeActeMc006 + "#";
                }
                // si pas EG, recherche d'indicateurs de sous cotation en Z5120, DAS HP
                //cas reclass -> pas de DAS s HP
                if (!result.SejourHPP)
                {
                    // Points at offset +14 of RUM 0. Adding lenDas reaches offset +20, and adding
                    // i*lenUM moves to RUM i. So this scans the same fields that feed
                    // PrincipalDiagnosisRum and RelatedDiagnosisRum, but only when the diagnosis
                    // list gave no match.
                    int posDebDias = posDebutTas + (nAutodef * 2) + (nListDas * lenListDas) + 14;
                    for (int i = 0; i < nRum; i++)
                    {
                        // With nListDas 1 and nAutodef 1, RUM 1 is checked at 321 and 327. The
                        // loop stops at the first RUM with either field starting with "Z512" or
                        // "Z515".
                        result.SejourHPP = ligneRSA.Substring(posDebDias + (i * lenUM), lenDas).StartsWith("Z512") ||
                               ligneRSA.Substring(posDebDias + (i * lenUM), lenDas).StartsWith("Z515") ||
                               ligneRSA.Substring(posDebDias + lenDas + (i * lenUM), lenDas).StartsWith("Z512") ||
                               ligneRSA.Substring(posDebDias + lenDas + (i * lenUM), lenDas).StartsWith("Z515");
                        if (result.SejourHPP)
                            break;
                    }
                }
                // FinessGeo is non-null only when RUM 0 matched, so this returns null for a line
                // from another site. If sFinessGeo itself is null, FinessGeo also stays null and
                // the object is returned.
                if (result.FinessGeo == sFinessGeo)
                    return result;
                else
                    return null;
            }
            catch
            {
                // Rethrows the same exception, so a line too short for its declared counts reaches
                // the caller as the ArgumentOutOfRangeException raised by Substring.
                throw;
            }
        }

        /// <summary>
        /// Same layout and the same later steps as ParseLigneRSA, but only the single RUM at index
        /// NSequentielRUMAyantFourniLeDP - 1 is read. The line is kept when that RUM's 9 characters
        /// at +5 equal sFinessGeo, and otherwise null is returned. PrincipalDiagnosisRum,
        /// RelatedDiagnosisRum and TypeUm therefore hold at most one RUM's values, and TopUHCD also
        /// requires a single-RUM stay.
        /// </summary>
        public static Rsa225_old ParseLigneRSADPA(String sFinessGeo, String ligneRSA)
        {

            try
            {
                // Same offsets and widths as ParseLigneRSA; a change to the layout has to be made
                // in all four parsers.
                int posDebutTas = 238;
                int lenUM = 60;
                int lenDas = 6;
                int lenListDas = 7;
                int lenCCAM = 24;
                // Header parsing below matches ParseLigneRSA field for field.
                Rsa225_old result = new Rsa225_old();

                // Traitement en TAS **************************************
                result.IndexRSA = UtilsLoTas.ConvertInteger(ligneRSA.Substring(12, 10), 0);
                result.GhmGenrsa = ligneRSA.Substring(41, 6).ToUpper();
                result.NbRum = UtilsLoTas.ConvertInteger(ligneRSA.Substring(50, 2), 0);
                int nRum = UtilsLoTas.ConvertInteger(ligneRSA.Substring(50, 2), 0);
                result.AgeEnAnnee = UtilsLoTas.ConvertInteger(ligneRSA.Substring(52, 3), 0);
                result.AgeEnJour = UtilsLoTas.ConvertInteger(ligneRSA.Substring(55, 3), 0);
                result.Sexe = (ligneRSA.Substring(58, 1) == "1") ? "H" : "F";
                result.ModeEntree = ligneRSA.Substring(59, 1);
                result.Provenance = ligneRSA.Substring(60, 1);
                result.MoisSortie = UtilsLoTas.ConvertInteger(ligneRSA.Substring(61, 2), 13);
                result.AnneeSortie = UtilsLoTas.ConvertInteger(ligneRSA.Substring(63, 4), 2050);
                result.ModeSortie = ligneRSA.Substring(67, 1);
                result.Destination = ligneRSA.Substring(68, 1);
                result.TypeSejour = ligneRSA.Substring(69, 1).ToUpper();
                result.DureeSejour = UtilsLoTas.ConvertInteger(ligneRSA.Substring(70, 4), 0);
                result.NbSeances = UtilsLoTas.ConvertInteger(ligneRSA.Substring(88, 2), 1);
                result.TopAdmissionMaisondeNaissance = ligneRSA.Substring(102, 1) == "1" ? true : false;
                result.TopRadiationPartielleAvastin = ligneRSA.Substring(103, 1) == "1" ? true : false;
                result.TopRadiationPartielleAlimta = ligneRSA.Substring(104, 1) == "1" ? true : false;
                result.TopGHSMinore = ligneRSA.Substring(106, 1) == "1" ? true : false;
                int nAutodef = UtilsLoTas.ConvertInteger(ligneRSA.Substring(108, 1), 0);
                int nListDas = UtilsLoTas.ConvertInteger(ligneRSA.Substring(130, 1), 0);
                result.TypeDeGenerationAutomatiqueDuRSA = UtilsLoTas.ConvertInteger(ligneRSA.Substring(132, 1), 0);
                result.GHSSiNonPriseEnCompteDeInnovation = (ligneRSA.Substring(133, 4));

                result.NbSupNN1 = UtilsLoTas.ConvertInteger(ligneRSA.Substring(161, 3), 0);
                result.NbSupNN2 = UtilsLoTas.ConvertInteger(ligneRSA.Substring(164, 3), 0);
                result.NbSupNN3 = UtilsLoTas.ConvertInteger(ligneRSA.Substring(167, 3), 0);
                result.NbSupREP = UtilsLoTas.ConvertInteger(ligneRSA.Substring(170, 3), 0);
                result.LitSoinsPalliatifs = UtilsLoTas.ConvertInteger(ligneRSA.Substring(173, 1), 2);
                result.NSequentielRUMAyantFourniLeDP = UtilsLoTas.ConvertInteger(ligneRSA.Substring(200, 2), 0);
                result.PrincipalDiagnosis = ligneRSA.Substring(202, 6).ToUpper();
                result.RelatedDiagnosis = ligneRSA.Substring(208, 6).ToUpper();
                // Same case-insensitive UHCD test as ParseLigneRSA; the stored value keeps its
                // original case.
                result.DrOBE = ligneRSA.Substring(208, 6).ToUpper().StartsWith("UHCD") ? ligneRSA.Substring(208, 6) : "";
                int nAssDia = UtilsLoTas.ConvertInteger(ligneRSA.Substring(214, 4), 0);
                result.NbActes = UtilsLoTas.ConvertInteger(ligneRSA.Substring(218, 5), 0);
                result.ListDasOBE = result.DrOBE != string.Empty ? result.DrOBE + "#" : "";
                // Increased only inside the matching RUM's block, which runs for at most one r, so
                // it is still 0 when the prem2j test is reached.
                int j = 0;
                result.MatPrem2j = result.GhmGenrsa.StartsWith("28Z16");
                result.SejourMultirum = result.NbRum > 1;
                result.ReaPrem2j = false;
                result.SiPrem2j = false;
                result.SpPrem2j = false;
                result.ScPrem2j = false;
                result.ZsPrem2j = false;
                result.ListDas = string.Empty;
                result.SejourAnesth = false;
                result.SejRcp = false;

                // Debut des UM en nombre variable au format 60 car
                int posDebCCAM = (nRum * lenUM) + (nListDas * lenListDas) + (nAutodef * 2) + (nAssDia * lenDas) + posDebutTas + 3;
                // Same diagnosis start as ParseLigneRSA. All RUM blocks are still counted in the
                // offsets even though only one is read.
                int posDebDas = posDebutTas + (nAutodef * 2) + (nListDas * lenListDas) + (nRum * lenUM);
                // Converts the 1-based sequence from columns 200-201 to a loop index: "02" gives
                // 1, the second RUM. A value of 0 gives -1, so no RUM is read and the method
                // returns null unless sFinessGeo is null.
                int nSeqUM = UtilsLoTas.ConvertInteger(ligneRSA.Substring(200, 2), 0) - 1;
                // RelatedDiagnosisRum and TypeUm are not reset here; they start null on the new
                // object.
                result.PrincipalDiagnosisRum = string.Empty;
                // Loops over all RUMs, but the body acts only at r == nSeqUM.
                for (int r = 0; r < result.NbRum; r++)
                {
                    // Both conditions are needed. A RUM at the right index from another site is
                    // skipped, FinessGeo stays null, and the line is rejected at the end.
                    if(r==nSeqUM && ligneRSA.Substring(posDebutTas + 5 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 9) == sFinessGeo)
                    {
                        // Only one RUM is read, so these strings hold a single 6-character entry
                        // and TypeUm holds exactly two codes.
                        result.PrincipalDiagnosisRum += ligneRSA.Substring(posDebutTas + 14 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 6);
                        result.RelatedDiagnosisRum += ligneRSA.Substring(posDebutTas + 20 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 6);
                        result.TypeUm += ligneRSA.Substring(posDebutTas + 40 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 4) + "#";
                        result.TypeUm += ligneRSA.Substring(posDebutTas + 50 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 4) + "#";
                        // j is 0 here, so the test reduces to r < 2. Prem2j flags are set only
                        // when the selected RUM is the first or second.
                        if (j < 2 && r < 2)
                        {
                            // certains prem2j ou sinpréadm ne sont pas pris en compte en sémeio sur les 2 premiers RSS
                            result.ReaPrem2j = result.ReaPrem2j || result.TypeUm.Contains("0004");
                            result.SiPrem2j = result.SiPrem2j || result.TypeUm.Contains("0002");
                            result.SpPrem2j = result.SpPrem2j || result.TypeUm.Contains("0001");
                            result.ScPrem2j = result.ScPrem2j || result.TypeUm.Contains("0005");
                            result.ZsPrem2j = result.ZsPrem2j || result.TypeUm.Contains("0000");
                        }
                        // Updated after the test as in ParseLigneRSA, but no later iteration reads
                        // it, because only one RUM is processed.
                        j += UtilsLoTas.ConvertInteger(ligneRSA.Substring(posDebutTas + 36 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 4), 0);
                        
                        // Copied only when it already equals sFinessGeo, so the final comparison
                        // succeeds whenever this line runs.
                        result.FinessGeo = ligneRSA.Substring(posDebutTas + 5 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 9);
                        // TypeUm holds only the selected RUM's codes, so index 3 is the last
                        // character of that RUM's +40 code.
                        result.TypeUm1erP = result.TypeUm.Substring(3, 1) == "2" ? true : false; // 4 car d'UMCD
                        // Unlike the other parsers, a "0000" code is not enough: NbRum must also
                        // be exactly 1.
                        result.TopUHCD = result.TypeUm.Contains("0000") && result.NbRum == 1 ? true : false;
                    }

                }
                // Liste DAs
                for (int i = 0; i < nAssDia; i++)
                {
                    result.ListDas += ligneRSA.Substring(posDebDas + (i * lenDas), 6) + "#";
                    if (ligneRSA.Substring(posDebDas + (i * lenDas), 6).ToUpper().StartsWith("UHCD"))
                    {
                        result.ListDasOBE += ligneRSA.Substring(posDebDas + (i * lenDas), 6) + "#";

                    }
                }

                // Acc si DAs en Z37
                for (int i = 0; i < nAssDia; i++)
                {
                    result.SejourAccouch = ligneRSA.Substring(posDebDas + (i * lenDas), lenDas).StartsWith("Z37");
                    if (result.SejourAccouch)
                        break;
                }

                // HP/HPM
                for (int i = 0; i < nAssDia; i++)
                {
                    // As in ParseLigneRSA, the first match stops the loop, and the RUM scan below
                    // runs only if this stays false.
                    result.SejourHPP = ligneRSA.Substring(posDebDas + (i * lenDas), lenDas).StartsWith("Z512") ||
                                       ligneRSA.Substring(posDebDas + (i * lenDas), lenDas).StartsWith("Z515");
                    if (result.SejourHPP)
                        break;
                }

                // Liste des actes CCAM
                result.ListCCAM = string.Empty;
                // Act parsing does not depend on the selected RUM; every act of the line is read.
                for (int k = 0; k < result.NbActes; k++)
                {
                    result.ListCCAM += ligneRSA.Substring(posDebCCAM + (k * lenCCAM), 11) + "#";
                    if (!result.SejourAnesth && ligneRSA.Substring(posDebCCAM + (k * lenCCAM), 11).EndsWith("01"))
                        result.SejourAnesth = true;
                    if (!result.SejRcp && "JKFA,,,, 004.,,,, JKHA,,,, 003.,,,, JKHA,,,, 005."
                          .Contains(ligneRSA.Substring(posDebCCAM + (k * lenCCAM), 8).Trim()))
                        result.SejRcp = true;
                }
                // TRS
                result.TRS = false;
                if (result.ListCCAM.Contains("JQGD002") || result.ListCCAM.Contains("JQGD003") || result.ListCCAM.Contains("JQGD004"))
                    result.TRS = true;
                // IRA
                result.IRA = false;
                //JPJD001,,,, JPJD002,,,, JPJD003
                if (result.ListCCAM.Contains("JPJD001") || result.ListCCAM.Contains("JPJD002") || result.ListCCAM.Contains("JPJD003"))
                    result.IRA = true;


                result.TypeActe = new List<string>();
                for (int k = 0; k < result.NbActes; k++)
                {
                    result.TypeActe.Add(ligneRSA.Substring(posDebCCAM + (k * lenCCAM), 7).ToUpper());
                }
                // Same fixed order of Tools codes as ParseLigneRSA, so ActeCCAM strings from the
                // two parsers can be compared directly.
                if (result.TypeActe.Contains(Tools.CodeActeMa009))
                {
                    result.ActeCCAM = Tools.CodeActeMa009 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeMc007))
                {
                    result.ActeCCAM += Tools.CodeActeMc007 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeA001))
                {
                    result.ActeCCAM += Tools.CodeActeA001 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeC003))
                {
                    result.ActeCCAM += Tools.CodeActeC003 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeFa011))
                {
                    result.ActeCCAM += Tools.CodeActeFa011 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeFc018))
                {
                    result.ActeCCAM += Tools.CodeActeFc018 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeFa001))
                {
                    result.ActeCCAM += Tools.CodeActeFa001 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeFc004))
                {
                    result.ActeCCAM += Tools.CodeActeFc004 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeGa009))
                {
                    result.ActeCCAM += Tools.CodeActeGa009 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeGc027))
                {
                    result.ActeCCAM += Tools.CodeActeGc027 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeMa010))
                {
                    result.ActeCCAM += Tools.CodeActeMa010 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeMc006))
                {
                    result.ActeCCAM += Tools.CodeActeMc006 + "#";
                }
                // si pas EG, recherche d'indicateurs de sous cotation en Z5120, DAS HP
                //cas reclass -> pas de DAS s HP
                if (!result.SejourHPP)
                {
                    // Scans every RUM, not just the selected one, so SejourHPP can come from a RUM
                    // other than nSeqUM.
                    int posDebDias = posDebutTas + (nAutodef * 2) + (nListDas * lenListDas) + 14;
                    for (int i = 0; i < nRum; i++)
                    {
                        result.SejourHPP = ligneRSA.Substring(posDebDias + (i * lenUM), lenDas).StartsWith("Z512") ||
                               ligneRSA.Substring(posDebDias + (i * lenUM), lenDas).StartsWith("Z515") ||
                               ligneRSA.Substring(posDebDias + lenDas + (i * lenUM), lenDas).StartsWith("Z512") ||
                               ligneRSA.Substring(posDebDias + lenDas + (i * lenUM), lenDas).StartsWith("Z515");
                        if (result.SejourHPP)
                            break;
                    }
                }
                // FinessGeo is set only at the matching RUM, so a missing, out-of-range or
                // other-site sequence gives null here.
                if (result.FinessGeo == sFinessGeo)
                    return result;
                else
                    return null;
            }
            catch
            {
                // Rethrows unchanged, as in ParseLigneRSA.
                throw;
            }
        }

        /// <summary>
        /// Parses a line only when its index from columns 12-21 is in lisIndexRSA; otherwise it
        /// returns null before any further parsing. FinessGeo, TypeUm1erP and TopUHCD are taken
        /// from the RUM at NSequentielRUMAyantFourniLeDP - 1 without checking its site first. The
        /// site check comes only at the end. All RUMs still feed the diagnosis strings, which here
        /// get "#" separators.
        /// </summary>
        public static Rsa225_old ParseLigneRSA_ATBIR_PCC(String sFinessGeo, List<int> lisIndexRSA, String ligneRSA)
        {

            try
            {
                // Becomes true if any element of lisIndexRSA equals the parsed index. Duplicates
                // in the list change nothing. A null list makes the foreach throw
                // NullReferenceException, which is rethrown below.
                bool okConv = false;
                // The whole list is always scanned; there is no early exit on a match.
                foreach (int index in lisIndexRSA)
                {
                    // The index is parsed again for every element, with the same second argument
                    // of 0 used when IndexRSA is filled later.
                    if (index == UtilsLoTas.ConvertInteger(ligneRSA.Substring(12, 10), 0))
                    {
                        okConv = true;
                    }
                }
                if (!okConv)
                {
                    // An empty list or no match returns null before any other column is read, so a
                    // short line is not an error in that case.
                    return null;
                }
                // Same offsets and widths as the other parsers.
                int posDebutTas = 238;
                int lenUM = 60;
                int lenDas = 6;
                int lenListDas = 7;
                int lenCCAM = 24;
                // The header parsing that follows is identical to ParseLigneRSA.
                Rsa225_old result = new Rsa225_old();

                // Traitement en TAS **************************************
                result.IndexRSA = UtilsLoTas.ConvertInteger(ligneRSA.Substring(12, 10), 0);
                result.GhmGenrsa = ligneRSA.Substring(41, 6).ToUpper();
                result.NbRum = UtilsLoTas.ConvertInteger(ligneRSA.Substring(50, 2), 0);
                int nRum = UtilsLoTas.ConvertInteger(ligneRSA.Substring(50, 2), 0);
                result.AgeEnAnnee = UtilsLoTas.ConvertInteger(ligneRSA.Substring(52, 3), 0);
                result.AgeEnJour = UtilsLoTas.ConvertInteger(ligneRSA.Substring(55, 3), 0);
                result.Sexe = (ligneRSA.Substring(58, 1) == "1") ? "H" : "F";
                result.ModeEntree = ligneRSA.Substring(59, 1);
                result.Provenance = ligneRSA.Substring(60, 1);
                result.MoisSortie = UtilsLoTas.ConvertInteger(ligneRSA.Substring(61, 2), 13);
                result.AnneeSortie = UtilsLoTas.ConvertInteger(ligneRSA.Substring(63, 4), 2050);
                result.ModeSortie = ligneRSA.Substring(67, 1);
                result.Destination = ligneRSA.Substring(68, 1);
                result.TypeSejour = ligneRSA.Substring(69, 1).ToUpper();
                result.DureeSejour = UtilsLoTas.ConvertInteger(ligneRSA.Substring(70, 4), 0);
                result.NbSeances = UtilsLoTas.ConvertInteger(ligneRSA.Substring(88, 2), 1);
                result.TopAdmissionMaisondeNaissance = ligneRSA.Substring(102, 1) == "1" ? true : false;
                result.TopRadiationPartielleAvastin = ligneRSA.Substring(103, 1) == "1" ? true : false;
                result.TopRadiationPartielleAlimta = ligneRSA.Substring(104, 1) == "1" ? true : false;
                result.TopGHSMinore = ligneRSA.Substring(106, 1) == "1" ? true : false;
                int nAutodef = UtilsLoTas.ConvertInteger(ligneRSA.Substring(108, 1), 0);
                int nListDas = UtilsLoTas.ConvertInteger(ligneRSA.Substring(130, 1), 0);
                result.TypeDeGenerationAutomatiqueDuRSA = UtilsLoTas.ConvertInteger(ligneRSA.Substring(132, 1), 0);
                result.GHSSiNonPriseEnCompteDeInnovation = (ligneRSA.Substring(133, 4));

                result.NbSupNN1 = UtilsLoTas.ConvertInteger(ligneRSA.Substring(161, 3), 0);
                result.NbSupNN2 = UtilsLoTas.ConvertInteger(ligneRSA.Substring(164, 3), 0);
                result.NbSupNN3 = UtilsLoTas.ConvertInteger(ligneRSA.Substring(167, 3), 0);
                result.NbSupREP = UtilsLoTas.ConvertInteger(ligneRSA.Substring(170, 3), 0);
                result.LitSoinsPalliatifs = UtilsLoTas.ConvertInteger(ligneRSA.Substring(173, 1), 2);
                result.NSequentielRUMAyantFourniLeDP = UtilsLoTas.ConvertInteger(ligneRSA.Substring(200, 2), 0);
                result.PrincipalDiagnosis = ligneRSA.Substring(202, 6).ToUpper();
                result.RelatedDiagnosis = ligneRSA.Substring(208, 6).ToUpper();
                result.DrOBE = ligneRSA.Substring(208, 6).ToUpper().StartsWith("UHCD") ? ligneRSA.Substring(208, 6) : "";
                int nAssDia = UtilsLoTas.ConvertInteger(ligneRSA.Substring(214, 4), 0);
                result.NbActes = UtilsLoTas.ConvertInteger(ligneRSA.Substring(218, 5), 0);
                result.ListDasOBE = result.DrOBE != string.Empty ? result.DrOBE + "#" : "";
                // Accumulated over every RUM here, as in ParseLigneRSA, so the j < 2 test can skip
                // RUM 1.
                int j = 0;
                result.MatPrem2j = result.GhmGenrsa.StartsWith("28Z16");
                result.SejourMultirum = result.NbRum > 1;
                result.ReaPrem2j = false;
                result.SiPrem2j = false;
                result.SpPrem2j = false;
                result.ScPrem2j = false;
                result.ZsPrem2j = false;
                result.ListDas = string.Empty;
                result.SejourAnesth = false;
                result.SejRcp = false;

                // Debut des UM en nombre variable au format 60 car
                int posDebCCAM = (nRum * lenUM) + (nListDas * lenListDas) + (nAutodef * 2) + (nAssDia * lenDas) + posDebutTas + 3;
                int posDebDas = posDebutTas + (nAutodef * 2) + (nListDas * lenListDas) + (nRum * lenUM);
                // Zero-based index of the RUM that supplies FinessGeo. A value of 0 in columns
                // 200-201 gives -1, so FinessGeo stays null.
                int nSeqUM = UtilsLoTas.ConvertInteger(ligneRSA.Substring(200, 2), 0) - 1;
                result.PrincipalDiagnosisRum = string.Empty;
                // Every RUM feeds the diagnosis and TypeUm strings; only index nSeqUM sets
                // FinessGeo.
                for (int r = 0; r < result.NbRum; r++)
                {
                    // Each entry is followed by "#" here, unlike in the other three parsers. Code
                    // that splits PrincipalDiagnosisRum or RelatedDiagnosisRum has to know which
                    // parser built the object.
                    result.PrincipalDiagnosisRum += ligneRSA.Substring(posDebutTas + 14 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 6) + "#";
                    result.RelatedDiagnosisRum += ligneRSA.Substring(posDebutTas + 20 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 6) + "#";
                    result.TypeUm += ligneRSA.Substring(posDebutTas + 40 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 4) + "#";
                    result.TypeUm += ligneRSA.Substring(posDebutTas + 50 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 4) + "#";
                    // Same test as ParseLigneRSA: RUM 0 always, RUM 1 only while the +36 total of
                    // RUM 0 is below 2.
                    if (j < 2 && r < 2)
                        {
                            // certains prem2j ou sinpréadm ne sont pas pris en compte en sémeio sur les 2 premiers RSS
                            result.ReaPrem2j = result.ReaPrem2j || result.TypeUm.Contains("0004");
                            result.SiPrem2j = result.SiPrem2j || result.TypeUm.Contains("0002");
                            result.SpPrem2j = result.SpPrem2j || result.TypeUm.Contains("0001");
                            result.ScPrem2j = result.ScPrem2j || result.TypeUm.Contains("0005");
                            result.ZsPrem2j = result.ZsPrem2j || result.TypeUm.Contains("0000");
                        }
                    // Added after the test so RUM r sees only earlier RUMs' totals.
                    j += UtilsLoTas.ConvertInteger(ligneRSA.Substring(posDebutTas + 36 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 4), 0);
                    // No site comparison here. FinessGeo is copied from the selected RUM whatever
                    // it holds, and the final check then decides.
                    if (r == nSeqUM)
                    {
                        // Any 9 characters are copied, so a mismatch is seen only at the return
                        // below.
                        result.FinessGeo = ligneRSA.Substring(posDebutTas + 5 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 9);
                        // TypeUm now holds the codes of RUMs 0 to nSeqUM, so index 3 is still the
                        // last character of RUM 0's +40 code, not the selected RUM's.
                        result.TypeUm1erP = result.TypeUm.Substring(3, 1) == "2" ? true : false; // 4 car d'UMCD
                        // Contains searches every code gathered so far, so a "0000" in any RUM up
                        // to nSeqUM sets TopUHCD.
                        result.TopUHCD = result.TypeUm.Contains("0000") ? true : false;
                        }

                }
                // Liste DAs
                for (int i = 0; i < nAssDia; i++)
                {
                    // Diagnoses are read for the whole line, as in the other parsers.
                    result.ListDas += ligneRSA.Substring(posDebDas + (i * lenDas), 6) + "#";
                    if (ligneRSA.Substring(posDebDas + (i * lenDas), 6).ToUpper().StartsWith("UHCD"))
                    {
                        result.ListDasOBE += ligneRSA.Substring(posDebDas + (i * lenDas), 6) + "#";

                    }
                }

                // Acc si DAs en Z37
                for (int i = 0; i < nAssDia; i++)
                {
                    // True if any diagnosis starts with "Z37"; false when nAssDia is 0.
                    result.SejourAccouch = ligneRSA.Substring(posDebDas + (i * lenDas), lenDas).StartsWith("Z37");
                    if (result.SejourAccouch)
                        break;
                }

                // HP/HPM
                for (int i = 0; i < nAssDia; i++)
                {
                    // First match wins; the RUM fields are scanned below only if this stays false.
                    result.SejourHPP = ligneRSA.Substring(posDebDas + (i * lenDas), lenDas).StartsWith("Z512") ||
                                       ligneRSA.Substring(posDebDas + (i * lenDas), lenDas).StartsWith("Z515");
                    if (result.SejourHPP)
                        break;
                }

                // Liste des actes CCAM
                result.ListCCAM = string.Empty;
                // Reads every act from posDebCCAM with a 24-character stride.
                for (int k = 0; k < result.NbActes; k++)
                {
                    result.ListCCAM += ligneRSA.Substring(posDebCCAM + (k * lenCCAM), 11) + "#";
                    if (!result.SejourAnesth && ligneRSA.Substring(posDebCCAM + (k * lenCCAM), 11).EndsWith("01"))
                        result.SejourAnesth = true;
                    if (!result.SejRcp && "JKFA,,,, 004.,,,, JKHA,,,, 003.,,,, JKHA,,,, 005."
                          .Contains(ligneRSA.Substring(posDebCCAM + (k * lenCCAM), 8).Trim()))
                        result.SejRcp = true;
                }
                // TRS
                result.TRS = false;
                // Substring search on the completed ListCCAM.
                if (result.ListCCAM.Contains("JQGD002") || result.ListCCAM.Contains("JQGD003") || result.ListCCAM.Contains("JQGD004"))
                    result.TRS = true;
                // IRA
                result.IRA = false;
                //JPJD001,,,, JPJD002,,,, JPJD003
                if (result.ListCCAM.Contains("JPJD001") || result.ListCCAM.Contains("JPJD002") || result.ListCCAM.Contains("JPJD003"))
                    result.IRA = true;


                // Rebuilt here, then used by the ActeCCAM checks that follow.
                result.TypeActe = new List<string>();
                for (int k = 0; k < result.NbActes; k++)
                {
                    result.TypeActe.Add(ligneRSA.Substring(posDebCCAM + (k * lenCCAM), 7).ToUpper());
                }
                // Same fixed order of Tools codes as the other parsers.
                if (result.TypeActe.Contains(Tools.CodeActeMa009))
                {
                    result.ActeCCAM = Tools.CodeActeMa009 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeMc007))
                {
                    result.ActeCCAM += Tools.CodeActeMc007 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeA001))
                {
                    result.ActeCCAM += Tools.CodeActeA001 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeC003))
                {
                    result.ActeCCAM += Tools.CodeActeC003 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeFa011))
                {
                    result.ActeCCAM += Tools.CodeActeFa011 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeFc018))
                {
                    result.ActeCCAM += Tools.CodeActeFc018 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeFa001))
                {
                    result.ActeCCAM += Tools.CodeActeFa001 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeFc004))
                {
                    result.ActeCCAM += Tools.CodeActeFc004 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeGa009))
                {
                    result.ActeCCAM += Tools.CodeActeGa009 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeGc027))
                {
                    result.ActeCCAM += Tools.CodeActeGc027 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeMa010))
                {
                    result.ActeCCAM += Tools.CodeActeMa010 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeMc006))
                {
                    result.ActeCCAM += Tools.CodeActeMc006 + "#";
                }
                // si pas EG, recherche d'indicateurs de sous cotation en Z5120, DAS HP
                //cas reclass -> pas de DAS s HP
                if (!result.SejourHPP)
                {
                    // RUM 0's +14 field; the loop adds lenDas for +20 and 60 per RUM.
                    int posDebDias = posDebutTas + (nAutodef * 2) + (nListDas * lenListDas) + 14;
                    for (int i = 0; i < nRum; i++)
                    {
                        result.SejourHPP = ligneRSA.Substring(posDebDias + (i * lenUM), lenDas).StartsWith("Z512") ||
                               ligneRSA.Substring(posDebDias + (i * lenUM), lenDas).StartsWith("Z515") ||
                               ligneRSA.Substring(posDebDias + lenDas + (i * lenUM), lenDas).StartsWith("Z512") ||
                               ligneRSA.Substring(posDebDias + lenDas + (i * lenUM), lenDas).StartsWith("Z515");
                        if (result.SejourHPP)
                            break;
                    }
                }
                // Rejects the line when the selected RUM belongs to another site, or when nSeqUM
                // selected no RUM. If sFinessGeo is null, an unset FinessGeo also compares equal.
                if (result.FinessGeo == sFinessGeo)
                    return result;
                else
                    return null;
            }
            catch
            {
                // Rethrows unchanged, including the NullReferenceException from a null
                // lisIndexRSA.
                throw;
            }
        }

        /// <summary>
        /// Parses a line with no site or index filter and returns the object whenever no exception
        /// occurs. FinessGeo ends up as the last RUM's value, while TypeUm1erP and TopUHCD are read
        /// from RUM 0's first code after the loop. The line must hold at least one RUM.
        /// </summary>
        public static Rsa225_old ParseLigneRSA(String ligneRSA)
        {

            try
            {
                // Same offsets and widths as the other parsers.
                int posDebutTas = 238;
                int lenUM = 60;
                int lenDas = 6;
                int lenListDas = 7;
                int lenCCAM = 24;
                // Header parsing below is the same as in ParseLigneRSA.
                Rsa225_old result = new Rsa225_old();

                // Traitement en TAS **************************************
                result.IndexRSA = UtilsLoTas.ConvertInteger(ligneRSA.Substring(12, 10), 0);

                result.GhmGenrsa = ligneRSA.Substring(41, 6).ToUpper();
                result.NbRum = UtilsLoTas.ConvertInteger(ligneRSA.Substring(50, 2), 0);
                int nRum = UtilsLoTas.ConvertInteger(ligneRSA.Substring(50, 2), 0);
                result.AgeEnAnnee = UtilsLoTas.ConvertInteger(ligneRSA.Substring(52, 3), 0);
                result.AgeEnJour = UtilsLoTas.ConvertInteger(ligneRSA.Substring(55, 3), 0);
                result.Sexe = (ligneRSA.Substring(58, 1) == "1") ? "H" : "F";
                result.ModeEntree = ligneRSA.Substring(59, 1);
                result.Provenance = ligneRSA.Substring(60, 1);
                result.MoisSortie = UtilsLoTas.ConvertInteger(ligneRSA.Substring(61, 2), 13);
                result.AnneeSortie = UtilsLoTas.ConvertInteger(ligneRSA.Substring(63, 4), 2050);
                result.ModeSortie = ligneRSA.Substring(67, 1);
                result.Destination = ligneRSA.Substring(68, 1);
                result.TypeSejour = ligneRSA.Substring(69, 1).ToUpper();
                result.DureeSejour = UtilsLoTas.ConvertInteger(ligneRSA.Substring(70, 4), 0);
                result.NbSeances = UtilsLoTas.ConvertInteger(ligneRSA.Substring(88, 2), 1);
                result.TopAdmissionMaisondeNaissance = ligneRSA.Substring(102, 1) == "1" ? true : false;
                result.TopRadiationPartielleAvastin = ligneRSA.Substring(103, 1) == "1" ? true : false;
                result.TopRadiationPartielleAlimta = ligneRSA.Substring(104, 1) == "1" ? true : false;
                result.TopGHSMinore = ligneRSA.Substring(106, 1) == "1" ? true : false;
                int nAutodef = UtilsLoTas.ConvertInteger(ligneRSA.Substring(108, 1), 0);
                int nListDas = UtilsLoTas.ConvertInteger(ligneRSA.Substring(130, 1), 0);
                result.TypeDeGenerationAutomatiqueDuRSA = UtilsLoTas.ConvertInteger(ligneRSA.Substring(132, 1), 0);
                result.GHSSiNonPriseEnCompteDeInnovation = (ligneRSA.Substring(133, 4));

                result.NbSupNN1 = UtilsLoTas.ConvertInteger(ligneRSA.Substring(161, 3), 0);
                result.NbSupNN2 = UtilsLoTas.ConvertInteger(ligneRSA.Substring(164, 3), 0);
                result.NbSupNN3 = UtilsLoTas.ConvertInteger(ligneRSA.Substring(167, 3), 0);
                result.NbSupREP = UtilsLoTas.ConvertInteger(ligneRSA.Substring(170, 3), 0);
                result.LitSoinsPalliatifs = UtilsLoTas.ConvertInteger(ligneRSA.Substring(173, 1), 2);
                result.NSequentielRUMAyantFourniLeDP = UtilsLoTas.ConvertInteger(ligneRSA.Substring(200, 2), 0);
                result.PrincipalDiagnosis = ligneRSA.Substring(202, 6).ToUpper();
                result.RelatedDiagnosis = ligneRSA.Substring(208, 6).ToUpper();
                result.DrOBE = ligneRSA.Substring(208, 6).ToUpper().StartsWith("UHCD") ? ligneRSA.Substring(208, 6) : "";
                int nAssDia = UtilsLoTas.ConvertInteger(ligneRSA.Substring(214, 4), 0);
                result.NbActes = UtilsLoTas.ConvertInteger(ligneRSA.Substring(218, 5), 0);
                result.ListDasOBE = result.DrOBE != string.Empty ? result.DrOBE + "#" : "";

                // Accumulated over all RUMs, so RUM 1's prem2j test depends on RUM 0's +36 field.
                int j = 0;
                // Set before the RUM loop, from the uppercased GhmGenrsa.
                result.MatPrem2j = result.GhmGenrsa.StartsWith("28Z16");
                result.SejourMultirum = result.NbRum > 1;
                result.ReaPrem2j = false;
                result.SiPrem2j = false;
                result.SpPrem2j = false;
                result.ScPrem2j = false;
                result.ZsPrem2j = false;
                result.ListDas = string.Empty;
                result.SejourAnesth = false;
                result.SejRcp = false;

                // Debut des UM en nombre variable au format 60 car
                int posDebCCAM = (nRum * lenUM) + (nListDas * lenListDas) + (nAutodef * 2) + (nAssDia * lenDas) + posDebutTas + 3;
                // Same offsets as the filtered parsers; every RUM block is counted.
                int posDebDas = posDebutTas + (nAutodef * 2) + (nListDas * lenListDas) + (nRum * lenUM);
                result.PrincipalDiagnosisRum = string.Empty;
                // Reads every RUM. Values that are not accumulated are overwritten on each pass.
                for (int r = 0; r < result.NbRum; r++)
                {
                    // Overwritten on each pass, so after the loop it holds the last RUM's 9
                    // characters. It is not compared with anything.
                    result.FinessGeo = ligneRSA.Substring(posDebutTas + 5 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 9);
                    // No separator between entries, as in ParseLigneRSA.
                    result.PrincipalDiagnosisRum += ligneRSA.Substring(posDebutTas + 14 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 6);
                    result.RelatedDiagnosisRum += ligneRSA.Substring(posDebutTas + 20 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 6);
                    result.TypeUm += ligneRSA.Substring(posDebutTas + 40 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 4) + "#";
                    result.TypeUm += ligneRSA.Substring(posDebutTas + 50 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 4) + "#";
                    // Same prem2j rule as ParseLigneRSA: RUM 0 always, RUM 1 only while j is below
                    // 2.
                    if (j < 2 && r < 2)
                    {
                        // certains prem2j ou sinpréadm ne sont pas pris en compte en sémeio sur les 2 premiers RSS
                        result.ReaPrem2j = result.ReaPrem2j || result.TypeUm.Contains("0004");
                        result.SiPrem2j = result.SiPrem2j || result.TypeUm.Contains("0002");
                        result.SpPrem2j = result.SpPrem2j || result.TypeUm.Contains("0001");
                        result.ScPrem2j = result.ScPrem2j || result.TypeUm.Contains("0005");
                        result.ZsPrem2j = result.ZsPrem2j || result.TypeUm.Contains("0000");
                    }
                    // Added after the test so each RUM sees only earlier totals.
                    j += UtilsLoTas.ConvertInteger(ligneRSA.Substring(posDebutTas + 36 + (nListDas * lenListDas) + (nAutodef * 2) + (r * lenUM), 4), 0);

                }

                // Runs after the loop, on TypeUm as built from all RUMs; index 3 is still the last
                // character of RUM 0's +40 code. With NbRum 0, TypeUm is still null and this line
                // throws NullReferenceException, which is rethrown.
                result.TypeUm1erP = (result.TypeUm.Substring(3, 1) == "2" ? true : false); // 4 car d'UMCD
                // Tests only the first two characters of RUM 0's +40 code, for example "42xx#...",
                // unlike the "0000" test used by the other parsers.
                result.TopUHCD = (result.TypeUm.Substring(0, 2) == "42" ? true : false);

                // Liste DAs
                for (int i = 0; i < nAssDia; i++)
                {
                    // Diagnoses are appended in line order, each followed by "#".
                    result.ListDas += ligneRSA.Substring(posDebDas + (i * lenDas), 6) + "#";
                    if (ligneRSA.Substring(posDebDas + (i * lenDas), 6).ToUpper().StartsWith("UHCD"))
                    {
                        result.ListDasOBE += ligneRSA.Substring(posDebDas + (i * lenDas), 6) + "#";

                    }
                }


                // Acc si DAs en Z37
                for (int i = 0; i < nAssDia; i++)
                {
                    // True if any diagnosis starts with "Z37"; the loop stops at the first match.
                    result.SejourAccouch = ligneRSA.Substring(posDebDas + (i * lenDas), lenDas).StartsWith("Z37");
                    if (result.SejourAccouch)
                        break;
                }

                // HP/HPM
                for (int i = 0; i < nAssDia; i++)
                {
                    // First match wins, and it decides whether the RUM scan below runs.
                    result.SejourHPP = ligneRSA.Substring(posDebDas + (i * lenDas), lenDas).StartsWith("Z512") ||
                                       ligneRSA.Substring(posDebDas + (i * lenDas), lenDas).StartsWith("Z515");
                    if (result.SejourHPP)
                        break;
                }

                // Liste des actes CCAM
                result.ListCCAM = string.Empty;
                // Reads every act with a 24-character stride from posDebCCAM.
                for (int k = 0; k < result.NbActes; k++)
                {
                    result.ListCCAM += ligneRSA.Substring(posDebCCAM + (k * lenCCAM), 11) + "#";
                    if (!result.SejourAnesth && ligneRSA.Substring(posDebCCAM + (k * lenCCAM), 11).EndsWith("01"))
                        result.SejourAnesth = true;
                    if (!result.SejRcp && "JKFA,,,, 004.,,,, JKHA,,,, 003.,,,, JKHA,,,, 005."
                          .Contains(ligneRSA.Substring(posDebCCAM + (k * lenCCAM), 8).Trim()))
                        result.SejRcp = true;
                }
                // TRS
                result.TRS = false;
                // Searches the completed ListCCAM string.
                if (result.ListCCAM.Contains("JQGD002") || result.ListCCAM.Contains("JQGD003") || result.ListCCAM.Contains("JQGD004"))
                    result.TRS = true;
                // IRA
                result.IRA = false;
                //JPJD001,,,, JPJD002,,,, JPJD003
                if (result.ListCCAM.Contains("JPJD001") || result.ListCCAM.Contains("JPJD002") || result.ListCCAM.Contains("JPJD003"))
                    result.IRA = true;


                // Built after ListCCAM from the same act slots.
                result.TypeActe = new List<string>();
                for (int k = 0; k < result.NbActes; k++)
                {
                    result.TypeActe.Add(ligneRSA.Substring(posDebCCAM + (k * lenCCAM), 7).ToUpper());
                }
                // Same fixed order of Tools codes as the other parsers.
                if (result.TypeActe.Contains(Tools.CodeActeMa009))
                {
                    result.ActeCCAM = Tools.CodeActeMa009 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeMc007))
                {
                    result.ActeCCAM += Tools.CodeActeMc007 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeA001))
                {
                    result.ActeCCAM += Tools.CodeActeA001 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeC003))
                {
                    result.ActeCCAM += Tools.CodeActeC003 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeFa011))
                {
                    result.ActeCCAM += Tools.CodeActeFa011 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeFc018))
                {
                    result.ActeCCAM += Tools.CodeActeFc018 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeFa001))
                {
                    result.ActeCCAM += Tools.CodeActeFa001 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeFc004))
                {
                    result.ActeCCAM += Tools.CodeActeFc004 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeGa009))
                {
                    result.ActeCCAM += Tools.CodeActeGa009 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeGc027))
                {
                    result.ActeCCAM += Tools.CodeActeGc027 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeMa010))
                {
                    result.ActeCCAM += Tools.CodeActeMa010 + "#";
                }
                if (result.TypeActe.Contains(Tools.CodeActeMc006))
                {
                    result.ActeCCAM += Tools.CodeActeMc006 + "#";
                }
                // si pas EG, recherche d'indicateurs de sous cotation en Z5120, DAS HP
                //cas reclass -> pas de DAS s HP
                if (!result.SejourHPP)
                {
                    // RUM 0's +14 field; the +20 field and later RUMs are reached by adding lenDas
                    // and 60 per RUM.
                    int posDebDias = posDebutTas + (nAutodef * 2) + (nListDas * lenListDas) + 14;
                    for (int i = 0; i < nRum; i++)
                    {
                        result.SejourHPP = ligneRSA.Substring(posDebDias + (i * lenUM), lenDas).StartsWith("Z512") ||
                               ligneRSA.Substring(posDebDias + (i * lenUM), lenDas).StartsWith("Z515") ||
                               ligneRSA.Substring(posDebDias + lenDas + (i * lenUM), lenDas).StartsWith("Z512") ||
                               ligneRSA.Substring(posDebDias + lenDas + (i * lenUM), lenDas).StartsWith("Z515");
                        if (result.SejourHPP)
                            break;
                    }

                }
                // Always returns the object; callers wanting a site filter use one of the other
                // parsers.
                return result;
            }
            catch
            {

                // Rethrows unchanged, including the exception raised when the line is shorter than
                // its counts require.
                throw;
            }
        }

        /// <summary>
        /// True when any element of listeRSA has the same IndexRSA as this object, for example 42
        /// matching 42. No other field is compared. A null list or a null element makes the call
        /// throw NullReferenceException.
        /// </summary>
        public bool VerifRsaDansList(List<Rsa225_old> listeRSA)
        {
            return listeRSA.Exists(f => f.IndexRSA == IndexRSA);
        }

        #endregion
    }
}
