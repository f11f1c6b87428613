using System;
using System.Collections.Generic;
using QUATEVIA.UtilsLoTas;

namespace Quatevia.Lotas.Domaine {
  public class RsfRecordA : IEquatable<RsfRecordA> {
    public int     TasNumber;
    public string  TypeTas;
    public string  Finess;
    public string  NoFacture;
    public string  NoSecu;
    public DateTime DateNaissance;
    public int Age;
    public string Sexe;
    public DateTime DateDebut;
    public DateTime DateFin;

    public bool Equals(RsfRecordA other) {
      return Finess == other.Finess && NoFacture == other.NoFacture && NoSecu == other.NoSecu;
    }

    public override int GetHashCode() {
      var  hashFiness      = Finess == null ? 0 : Finess.GetHashCode();
      var hashNoFacture    = NoFacture == null ? 0 : NoFacture.GetHashCode();
      var hashNoSecurite = NoSecu == null ? 0 : NoSecu.GetHashCode();

      return hashFiness ^ hashNoFacture ^ hashNoSecurite;
    }

    public bool VerifDansList(List<RsfRecordA> listeRSA) {
      return listeRSA.Exists(
        f => f.Finess          == Finess
             && f.NoFacture == NoFacture
      );
    }

    /// <summary>
    /// Year difference, minus one when the anniversary has not yet come in onDate's year; for birth
    /// on the tenth of May and onDate on the ninth of May, one year is taken off.
    /// </summary>
    private static int GetAge(DateTime dob, DateTime onDate) {
      int age = onDate.Year - dob.Year;

      if(onDate.Month < dob.Month || (onDate.Month == dob.Month && onDate.Day < dob.Day)) {
        age--;
      }

      return age;
    }

    public static RsfRecordA Parse(string aelementRsfa) {
      // The exact length of 168 keeps every Substring below in range, the furthest ending at index
      // 93; the leading letter check is case-insensitive.
      if(aelementRsfa.Length != 168) {
        return null;
      }

      if(!aelementRsfa.ToUpper().StartsWith("A")) {
        return null;
      }

      var dateNaissance = UtilsLoTas.Parse2DateTimeOrDefault(aelementRsfa.Substring(68, 8), UtilsLoTas.DATE_FIN_DEFAUT);
      var datePriseCharge = UtilsLoTas.Parse2DateTimeOrDefault(aelementRsfa.Substring(77, 8), UtilsLoTas.DATE_DEB_DEFAUT);

      // Age is measured against the current date, and is -1 when either the birth date or the
      // start date fell back to its default.
      var age = dateNaissance != UtilsLoTas.DATE_FIN_DEFAUT && datePriseCharge != UtilsLoTas.DATE_DEB_DEFAUT ?
                  GetAge(dateNaissance, DateTime.Now) : -1;

      // Offsets are zero-based, so Finess starts right after the type letter; Sexe becomes M for
      // 1, m or M, and F for anything else, blanks included.
      return new RsfRecordA {
                         Finess     = aelementRsfa.Substring(1,  9),
                         NoFacture  = aelementRsfa.Substring(50, 9),
                         NoSecu          = aelementRsfa.Substring(32, 13),
                         DateNaissance   = dateNaissance,
                         Age             = age,
                         Sexe            = aelementRsfa.Substring(30, 1) == "1" || aelementRsfa.Substring(30, 1).ToUpper() == "M" ? "M" : "F",
                         DateDebut       = datePriseCharge,
                         DateFin         = UtilsLoTas.Parse2DateTimeOrDefault(aelementRsfa.Substring(85, 8), UtilsLoTas.DATE_FIN_DEFAUT)
                     };
    }
  }
}
