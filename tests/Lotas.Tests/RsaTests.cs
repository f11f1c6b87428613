using System;
using System.Collections;
using System.Collections.Generic;
using Quatevia.Lotas.Domaine;
using Xunit;

namespace Quatevia.Lotas.Tests
{
    /// <summary>
    /// RSA nouveau format (DischargeRecord) et format 225 (Rsa225_old)
    /// </summary>
    public class RsaTests
    {
        // RSA nouveau format : 1 RUM (zone RUM en 247), 2 DAS, 2 actes
        private static readonly string LigneRsa = Lignes.Construire(400,
            (12, "0000000007"), (41, "05C14J"), (50, "01"), (52, "045"), (58, "1"), (59, "8"), (60, "7"), (61, "12"), (63, "2021"),
            (67, "9"), (68, "0"), (69, "a"), (70, "0000"), (172, "003"), (175, "002"), (178, "1"), (209, "01"), (211, "K409  "), (217, "R100  "), (223, "0002"), (227, "00002"),
            (252, "750000001"), (262, "K409  "), (288, "U156"), (298, "U001"), (308, "O800  "), (314, "E119  "),
            (323, "GLQE003    "), (347, "HFFA0010001"));

        /// <summary>
        /// In this layout each RUM is 61 characters long from offset 247, with FINESS at +5, DP at
        /// +15 and UM type at +41. With one RUM the DAS start at 247 + 61 = 308, six characters
        /// each (308, 314).
        /// </summary>
        [Fact]
        public void ParseLigneRSA_LitLesZonesDiagnosticsActesEtIndicateurs()
        {
            DischargeRecord rsa = DischargeRecord.ParseLigneRSA("750000001", LigneRsa);

            Assert.Equal(7, rsa.IndexRSA);
            Assert.Equal("05C14J", rsa.GhmGenrsa);
            Assert.Equal(1, rsa.NbRum);
            Assert.Equal(45, rsa.AgeEnAnnee);
            // Sex "1" reads as "M" here, but as "H" in the 225 layout.
            Assert.Equal("M", rsa.Sexe);
            Assert.Equal("8", rsa.ModeEntree);
            Assert.Equal(12, rsa.MoisSortie);
            Assert.Equal(2021, rsa.AnneeSortie);
            // Type "a" at offset 69 comes back upper-cased.
            Assert.Equal("A", rsa.TypeSejour);
            Assert.Equal(1, rsa.NbSeances);
            Assert.Equal(3, rsa.SupplementNn3Count);
            Assert.Equal(2, rsa.SupplementRepCount);
            Assert.Equal(1, rsa.LitSoinsPalliatifs);
            Assert.True(rsa.IsDeceasedAtDischarge);
            Assert.Equal("K409  ", rsa.PrincipalDiagnosis);
            Assert.Equal("R100  ", rsa.DrOBE);
            // Lists put a ';' after every item, so a single item gives "K409  ;".
            Assert.Equal("K409  ;", rsa.RumPrincipalDiagnoses);
            Assert.Equal("O800  ;E119  ;", rsa.ListDas);
            Assert.Equal("R100  ;", rsa.ListDasOBE);
            Assert.True(rsa.SejourAccouch);
            Assert.False(rsa.SejourHPP);
            Assert.Equal("750000001", rsa.FinessGeo);
            Assert.Equal("U156;U001;", rsa.TypeUm);
            Assert.True(rsa.IsShortStayUnit);
            Assert.True(rsa.ZsPrem2j);
            // ListCCAM keeps the whole 11-character act zone. ActeCCAM holds only a 7-character
            // code, and not every act appears in it.
            Assert.Equal("GLQE003    ;HFFA0010001;", rsa.ListCCAM);
            Assert.True(rsa.HasTrsProcedure);
            Assert.True(rsa.HasIraProcedure);
            Assert.True(rsa.SejourAnesth);
            Assert.Equal("HFFA001;", rsa.ActeCCAM);

            Assert.True(rsa.VerifRsaDansList(new List<DischargeRecord> { rsa }));
            Assert.False(rsa.VerifRsaDansList(new List<DischargeRecord>()));
        }

        [Fact]
        public void ParseLigneRSA_RefuseUnAutreFinessEtSignaleUneLigneTropCourte()
        {
            Assert.Null(DischargeRecord.ParseLigneRSA("750000002", LigneRsa));
            // A line too short for its zones throws ArgumentOutOfRangeException instead of
            // returning null.
            Assert.Throws<ArgumentOutOfRangeException>(() => DischargeRecord.ParseLigneRSA("750000001", LigneRsa.Substring(0, 300)));
            Assert.Throws<ArgumentOutOfRangeException>(() => DischargeRecord.ParseLigneRSA("court"));
            Assert.Throws<ArgumentOutOfRangeException>(() => DischargeRecord.ParseLigneRSADPA("750000001", "court"));
        }

        [Fact]
        public void ParseLigneRSADPA_NeRetientQueLeRumAyantFourniLeDP()
        {
            // 2 RUM : le DP vient du second, seul à porter le FINESS demandé
            string ligne = Lignes.Construire(400, (12, "0000000008"), (41, "06C04J"), (50, "02"), (175, "002"), (178, "1"), (209, "02"), (211, "C509  "),
                (223, "0000"), (227, "00000"), (252, "750000009"), (262, "K409  "), (313, "750000001"), (323, "C509  "), (349, "U151"));

            // The second RUM starts at 247 + 61 = 308, so its FINESS is at 313, its DP at 323 and
            // its UM type at 349.
            DischargeRecord rsa = DischargeRecord.ParseLigneRSADPA("750000001", ligne);

            Assert.Equal("750000001", rsa.FinessGeo);
            Assert.Equal("C509  ;", rsa.RumPrincipalDiagnoses);
            Assert.True(rsa.SejourMultirum);
            Assert.True(rsa.ReaPrem2j);
            Assert.Equal(2, rsa.SupplementRepCount);
            Assert.Equal(1, rsa.LitSoinsPalliatifs);
            // The plain reader checks the first RUM's FINESS (750000009), while the DPA reader
            // checks the RUM holding the DP. Each one therefore refuses the other's FINESS.
            Assert.Null(DischargeRecord.ParseLigneRSA("750000001", ligne));
            Assert.Null(DischargeRecord.ParseLigneRSADPA("750000009", ligne));
        }

        [Fact]
        public void ParseLigneRSA_ATBIR_PCC_Et_Hashtable_FiltrentSurLIndexRsa()
        {
            // ces deux lectures prennent le FINESS du RUM ayant fourni le DP en 247 + 6
            string ligne = Lignes.Construire(400, (12, "0000000009"), (41, "05C14J"), (50, "01"), (175, "002"), (178, "1"), (209, "01"), (223, "0000"),
                (227, "00000"), (253, "750000001"), (288, "U152"));

            // The result is null unless IndexRSA (9 here) is in the list.
            DischargeRecord rsa = DischargeRecord.ParseLigneRSA_ATBIR_PCC("750000001", new List<int> { 3, 9 }, ligne);
            Assert.Equal(9, rsa.IndexRSA);
            Assert.True(rsa.SiPrem2j);
            Assert.Equal(2, rsa.SupplementRepCount);
            Assert.Equal(1, rsa.LitSoinsPalliatifs);
            Assert.Null(DischargeRecord.ParseLigneRSA_ATBIR_PCC("750000001", new List<int> { 3 }, ligne));

            DischargeRecord rsaHashtable = DischargeRecord.ParseLigneRSA_Hashtable("750000001", new Hashtable { { 9, null } }, ligne);
            Assert.Equal("750000001", rsaHashtable.FinessGeo);
            Assert.Equal(1, rsaHashtable.LitSoinsPalliatifs);
            Assert.Null(DischargeRecord.ParseLigneRSA_Hashtable("750000001", new Hashtable { { 3, null } }, ligne));
            Assert.Null(DischargeRecord.ParseLigneRSA_Hashtable("750000002", new Hashtable { { 9, null } }, ligne));
        }

        [Fact]
        public void ParseLigneRSA_SansFiness_LitLeFormatPiramig()
        {
            // zone RUM en 238, RUM de 60 caractères
            string ligne = Lignes.Construire(330, (12, "0000000010"), (41, "23Z02Z"), (50, "01"), (200, "01"), (202, "Z491  "),
                (214, "0001"), (218, "00000"), (243, "750000001"), (278, "U15M"), (298, "Z350  "));

            // Here the RUM zone starts at 238 and each RUM is 60 characters long. FINESS is at
            // 243, UM type at 278, and the first DAS at 238 + 60 = 298.
            DischargeRecord rsa = DischargeRecord.ParseLigneRSA(ligne);

            Assert.Equal(10, rsa.IndexRSA);
            Assert.Equal("Z491  ", rsa.PrincipalDiagnosis);
            Assert.Equal("750000001", rsa.FinessGeo);
            Assert.True(rsa.TypeUm1erP);
            Assert.Equal("Z350  ;", rsa.ListDas);
            Assert.True(rsa.SejourHPP);
        }

        // RSA format 225 : zone RUM en 238, RUM de 60 caractères, 1 DAS, 1 acte
        private static readonly string LigneRsa225 = Lignes.Construire(340,
            (12, "0000000011"), (41, "28Z16Z"), (50, "01"), (58, "1"), (67, "9"), (200, "01"), (202, "Z511  "), (208, "UHCD01"),
            (214, "0001"), (218, "00001"), (243, "750000001"), (278, "0000"), (298, "Z370  "), (307, "JQGD002  01"));

        [Fact]
        public void Rsa225_ParseLigneRSA_LitLeFormat225()
        {
            // In the 225 layout the RUM zone starts at 238, 60 characters per RUM. The single DAS
            // is at 298 and the act at 307. Lists use '#' as the separator.
            Rsa225_old rsa = Rsa225_old.ParseLigneRSA("750000001", LigneRsa225);

            Assert.Equal(11, rsa.IndexRSA);
            Assert.Equal("H", rsa.Sexe);
            Assert.True(rsa.IsDeath);
            Assert.True(rsa.MatPrem2j);
            Assert.Equal("UHCD01", rsa.DrOBE);
            Assert.Equal("Z370  #", rsa.ListDas);
            Assert.Equal("UHCD01#", rsa.ListDasOBE);
            Assert.True(rsa.SejourAccouch);
            Assert.True(rsa.TopUHCD);
            Assert.True(rsa.ZsPrem2j);
            Assert.True(rsa.TRS);
            Assert.True(rsa.SejourAnesth);
            Assert.Equal("JQGD002  01#", rsa.ListCCAM);
            Assert.True(rsa.VerifRsaDansList(new List<Rsa225_old> { rsa }));

            Assert.Null(Rsa225_old.ParseLigneRSA("750000002", LigneRsa225));
            Assert.Throws<ArgumentOutOfRangeException>(() => Rsa225_old.ParseLigneRSA("750000001", "court"));
            Assert.Throws<NullReferenceException>(() => Rsa225_old.ParseLigneRSA(LigneRsa225.Remove(50, 2).Insert(50, "00")));
            Assert.Equal("750000001", Rsa225_old.ParseLigneRSA(LigneRsa225).FinessGeo);
        }

        [Fact]
        public void Rsa225_DPA_Et_ATBIR_PCC_RetiennentLeRumDuDP()
        {
            // The second RUM begins at 238 + 60 = 298, so its FINESS sits at 303 and its DP at
            // 312.
            string ligne = Lignes.Construire(400, (12, "0000000012"), (41, "06C04J"), (50, "02"), (200, "02"), (214, "0000"),
                (218, "00000"), (243, "750000009"), (303, "750000001"), (312, "C509  "), (338, "0004"));

            Rsa225_old dpa = Rsa225_old.ParseLigneRSADPA("750000001", ligne);
            Assert.Equal("C509  ", dpa.PrincipalDiagnosisRum);
            Assert.True(dpa.ReaPrem2j);
            Assert.Null(Rsa225_old.ParseLigneRSA("750000001", ligne));

            Assert.Equal("750000001", Rsa225_old.ParseLigneRSA_ATBIR_PCC("750000001", new List<int> { 12 }, ligne).FinessGeo);
            Assert.Null(Rsa225_old.ParseLigneRSA_ATBIR_PCC("750000001", new List<int> { 1 }, ligne));
        }
    }
}
