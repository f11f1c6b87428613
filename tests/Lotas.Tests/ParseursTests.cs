using System;
using System.Collections;
using System.Collections.Generic;
using QUATEVIA.UtilsLoTas;
using Quatevia.Lotas.Domaine;
using Xunit;

namespace Quatevia.Lotas.Tests
{
    /// <summary>
    /// Lectures RSF, RSS, RSFA/RSFB, TRA, STA/ATBIR, ANO, ASO
    /// </summary>
    public class ParseursTests
    {
        /// <summary>
        /// Record A is 168 characters long. A sex code of "2" at offset 30 reads back as "F".
        /// </summary>
        [Fact]
        public void RsfRecordA_LitLaLigneEtRefuseLongueurOuTypeFaux()
        {
            string ligne = Lignes.Construire(168, (0, "A"), (1, "750000001"), (30, "2"), (32, "1234567890123"), (50, "000000042"),
                (68, "01012000"), (77, "01122021"), (85, "02122021"));

            RsfRecordA rsf = RsfRecordA.Parse(ligne);

            Assert.Equal("750000001", rsf.Finess);
            Assert.Equal("000000042", rsf.NoFacture);
            Assert.Equal("F", rsf.Sexe);
            Assert.Equal(new DateTime(2000, 1, 1), rsf.DateNaissance);
            Assert.Equal(new DateTime(2021, 12, 2), rsf.DateFin);
            // Age is only checked as a lower bound. Counted from 2000 to DateFin it would be 21,
            // so it is not taken from the stay dates.
            Assert.True(rsf.Age >= 26);
            Assert.True(rsf.VerifDansList(new List<RsfRecordA> { new RsfRecordA { Finess = "750000001", NoFacture = "000000042" } }));

            // An all-zero birth date gives Age -1 and DATE_FIN_DEFAUT. The unset start date takes
            // DATE_DEB_DEFAUT.
            RsfRecordA sansDate = RsfRecordA.Parse(Lignes.Construire(168, (0, "A"), (68, "00000000")));
            Assert.Equal(-1, sansDate.Age);
            Assert.Equal(UtilsLoTas.DATE_FIN_DEFAUT, sansDate.DateNaissance);
            Assert.Equal(UtilsLoTas.DATE_DEB_DEFAUT, sansDate.DateDebut);

            // A wrong length or a wrong type letter returns null, not an exception.
            Assert.Null(RsfRecordA.Parse(ligne.Substring(1)));
            Assert.Null(RsfRecordA.Parse("B" + ligne.Substring(1)));
        }

        [Fact]
        public void RsfRecordB_LitLaLigneEtRefuseLongueurOuTypeFaux()
        {
            // Record B is 154 characters long, and a lower-case type letter is accepted. The
            // unreadable end date "xx122021" falls back to DATE_FIN_DEFAUT.
            string ligne = Lignes.Construire(154, (0, "b"), (1, "750000001"), (30, "1234567890123"), (48, "000000042"),
                (62, "01122021"), (70, "xx122021"), (78, "ymfe "), (83, " 12"), (139, "6523"));

            RsfRecordB rsf = RsfRecordB.Parse(ligne);

            // The act code is trimmed and upper-cased, so "ymfe " gives "YMFE". The quantity " 12"
            // gives 12.
            Assert.Equal("YMFE", rsf.CodeActe);
            Assert.Equal(12, rsf.Quantite);
            Assert.Equal("6523", rsf.NoGhs);
            Assert.Equal(new DateTime(2021, 12, 1), rsf.DateDebut);
            Assert.Equal(UtilsLoTas.DATE_FIN_DEFAUT, rsf.DateFin);
            // Two separate parses of one line compare equal.
            Assert.True(rsf.Equals(RsfRecordB.Parse(ligne)));

            // One extra character is enough to refuse the line, so the length must match exactly.
            Assert.Null(RsfRecordB.Parse(ligne + " "));
            Assert.Null(RsfRecordB.Parse("A" + ligne.Substring(1)));
        }

        [Fact]
        public void RssRsfaRsfb_LisentLesLignesEtRefusentLesAutres()
        {
            RssRecord rss = RssRecord.Parse(Lignes.Construire(187, (0, "0"), (10, "12345"), (50, "000000042")));
            // The RSS number is left-padded with zeros to 20 characters: "12345" becomes 15 zeros
            // followed by the digits.
            Assert.Equal("00000000000000012345", rss.NumeroRss);
            Assert.Equal("000000042", rss.NoFacture);
            Assert.Null(RssRecord.Parse(Lignes.Construire(187, (0, "1"))));
            Assert.Null(RssRecord.Parse("0"));

            // The RSFA line is 165 characters long. Type "r" is accepted in lower case, and sex
            // "1" reads as "M".
            string ligneRsfa = Lignes.Construire(165, (0, "0000000003"), (10, "r"), (15, "2021"), (19, "1x"), (21, "750000001"), (30, "045"), (33, "1"));
            RsaRecord rsfa = RsaRecord.Parse(ligneRsfa);
            Assert.Equal(3, rsfa.IndexRsfA);
            Assert.Equal(2021, rsfa.AnneeSortie);
            Assert.Equal(13, rsfa.MoisSortie);
            Assert.Equal(45, rsfa.AgeAnnee);
            Assert.Equal("M", rsfa.Sexe);
            Assert.True(rsfa.VerifDansList(new List<RsaRecord> { rsfa }));
            // A record with the same FINESS but another IndexRsfA is not a match.
            Assert.False(rsfa.VerifDansList(new List<RsaRecord> { new RsaRecord { Finess = "750000001", IndexRsfA = 4 } }));
            // Only the type letter holds an 'r', so this changes the type to "B", which belongs to
            // the act record.
            Assert.Null(RsaRecord.Parse(ligneRsfa.Replace('r', 'B')));

            string ligneRsfb = Lignes.Construire(116, (0, "0000000003"), (10, "B"), (15, "2021"), (19, "12"), (21, "750000001"),
                (40, "ymfe1"), (45, "002"), (101, "6523"));
            ActeRecord acte = ActeRecord.Parse(ligneRsfb);
            Assert.Equal("YMFE1", acte.CodeActe);
            Assert.Equal(2, acte.Quantite);
            Assert.Equal("6523", acte.NumeroGhs);
            Assert.Equal(12, acte.MoisSortie);
            Assert.Null(ActeRecord.Parse(ligneRsfb.Substring(1)));
        }

        [Fact]
        public void Tra_LitLaLigneEtFiltreSurLIndexRsa()
        {
            // The TRA line is 90 characters long, and a 70-character prefix is refused.
            string ligne = Lignes.Construire(90, (0, "0000000007"), (10, "42"), (40, "ADM0000123"), (60, "01122021"), (74, "03122021"));

            Tra tra = Tra.ParseLigneTRA(ligne);

            Assert.Equal(7, tra.IndexRSA);
            Assert.Equal("00000000000000000042", tra.NumeroRSS);
            // The administrative number keeps its trailing spaces (20 characters). Dates come back
            // as dd/MM/yyyy.
            Assert.Equal("ADM0000123          ", tra.NumeroAdministratif);
            Assert.Equal("01/12/2021", tra.DateEntree);
            Assert.Equal("03/12/2021", tra.DateSortie);
            Assert.Equal(12, tra.MoisEntree);
            Assert.Equal(2021, tra.AnneeEntree);

            // The filtered readers return null when IndexRSA is missing from the list or the
            // Hashtable keys.
            Assert.Equal(7, Tra.ParseLigneTRA_Index(new List<int> { 1, 7 }, ligne).IndexRSA);
            Assert.Null(Tra.ParseLigneTRA_Index(new List<int> { 1 }, ligne));
            Assert.Equal("03/12/2021", Tra.ParseLigneTRA_Hashtable(new Hashtable { { 7, null } }, ligne).DateSortie);
            Assert.Null(Tra.ParseLigneTRA_Hashtable(new Hashtable { { 1, null } }, ligne));
            Assert.Null(Tra.ParseLigneTRA(ligne.Substring(0, 70)));
        }

        [Fact]
        public void Sta_Atbir_LisentLesLignesResultat()
        {
            // The first field is a 9-character FINESS followed by a 10-digit index: "750000001" +
            // "0000000012" gives 12. A line with fewer than three fields gives null.
            Sta sta = Sta.ParseLigneSta("7500000010000000012|x|OUI");
            Assert.Equal(12, sta.IndexRSA);
            Assert.Equal("OUI", sta.SignSTA);
            Assert.Null(Sta.ParseLigneSta("court|x"));

            // Fields are pipe-separated. FINESS is the second field, AGE the fourth and GHM the
            // sixth. An empty line or a two-field line gives null.
            ATBIR atbir = ATBIR.ParseLigneAtbir("1|750000001|OUI|12000|2|05C14J");
            Assert.Equal("750000001", atbir.FinessGeo);
            Assert.Equal("05C14J", atbir.GHM);
            Assert.Null(ATBIR.ParseLigneAtbir(""));
            Assert.Null(ATBIR.ParseLigneAtbir("1|750000001"));
            Assert.Equal("12000", ATBIR.ParseLigneAtbir_Finess("750000001", "1|750000001|OUI|12000|2|05C14J").AGE);
            Assert.Null(ATBIR.ParseLigneAtbir_Finess("750000002", "1|750000001|OUI|12000|2|05C14J"));

            // The first field must be exactly "data", and the second must equal the requested
            // FINESS. A null line gives null rather than throwing.
            StaDATA staData = StaDATA.ParseLigneStaDATAByFiness("750000001", "data;750000001;NON");
            Assert.Equal("NON", staData.SignSTA);
            Assert.Equal("750000001", staData.FinessGeo);
            Assert.Null(StaDATA.ParseLigneStaDATAByFiness("750000002", "data;750000001;NON"));
            Assert.Null(StaDATA.ParseLigneStaDATAByFiness("750000001", "dans;750000001;NON"));
            Assert.Null(StaDATA.ParseLigneStaDATAByFiness("750000001", null));
        }

        [Fact]
        public void AnoAso_LisentLesLignes()
        {
            AnonymousStayRecord ano = AnonymousStayRecord.ParseLigneANO(Lignes.Construire(80,
                (21, "0 0 0 0 0"), (30, "ABCDEFGHIJKLMNOPQ"), (64, "00003"), (69, "0000000007")));
            Assert.Equal(7, ano.IndexRSA);
            Assert.Equal(3, ano.NumSejour);
            Assert.Equal("ABCDEFGHIJKLMNOPQ", ano.NumeroAnonyme);
            // Spaces inside the return-code zone are dropped, so "0 0 0 0 0" gives "00000".
            Assert.Equal("00000", ano.CodeRetour);
            Assert.Null(AnonymousStayRecord.ParseLigneANO("court"));

            string ligneHosp = Lignes.Construire(420, (40, "ADM0000123"), (400, "IPP42"));
            // The administrative number is matched in its 20-character space-padded form, the same
            // form Tra returns.
            AnonymousStayRecord hosp = AnonymousStayRecord.ParseLigneANOHOSP(new List<string> { "ADM0000123          " }, ligneHosp);
            Assert.Equal("IPP42               ", hosp.NumeroIPP);
            Assert.Null(AnonymousStayRecord.ParseLigneANOHOSP(new List<string> { "ADM0000999          " }, ligneHosp));
            Assert.Null(AnonymousStayRecord.ParseLigneANOHOSP(new List<string>(), ""));

            // Fields are semicolon-separated. A line without a second field gives null.
            AsoLine aso = AsoLine.ParseLigneASO("05C14J;ASO1");
            Assert.Equal("05C14J", aso.Ghm);
            Assert.Equal("ASO1", aso.CodeAso);
            Assert.Null(AsoLine.ParseLigneASO("05C14J"));
            Assert.Null(AsoLine.ParseLigneASO(""));
        }
    }
}
