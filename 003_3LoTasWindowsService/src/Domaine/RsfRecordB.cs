using System;
using QUATEVIA.UtilsLoTas;

namespace Quatevia.Lotas.Domaine {
  public class RsfRecordB : IEquatable<RsfRecordB> {
    public string   Finess;
    public string   NoFacture;
    public string   NoSecu;
    public string   CodeActe;
    public string   NoGhs;
    public int      Quantite;
    public DateTime DateDebut;
    public DateTime DateFin;

    public bool Equals(RsfRecordB other) {
      return Finess == other.Finess && NoFacture == other.NoFacture && NoSecu == other.NoSecu;
    }

    public override int GetHashCode() {
      var hashFiness      = Finess == null ? 0 : Finess.GetHashCode();
      var hashNoFacture   = NoFacture == null ? 0 : NoFacture.GetHashCode();
      var hashNoSecurite  = NoSecu == null ? 0 : NoSecu.GetHashCode();

      return hashFiness ^ hashNoFacture ^ hashNoSecurite;
    }

    public static RsfRecordB Parse(string aelementRsfb) {
      // The exact length of 154 keeps all Substring calls in range, the furthest ending at index
      // 143; any other length, or a line not starting with b or B, gives null.
      if(aelementRsfb.Length != 154) {
        return null;
      }

      if(!aelementRsfb.ToUpper().StartsWith("B")) {
        return null;
      }

      // Unparsable dates fall back to the start and end defaults; the act code and GHS number are
      // upper-cased and trimmed, and the quantity uses 0 as the conversion fallback.
      var datePriseCharge = UtilsLoTas.Parse2DateTimeOrDefault(aelementRsfb.Substring(62, 8), UtilsLoTas.DATE_DEB_DEFAUT);
      var dateSortie      = UtilsLoTas.Parse2DateTimeOrDefault(aelementRsfb.Substring(70, 8), UtilsLoTas.DATE_FIN_DEFAUT);

      return new RsfRecordB {
                         Finess     = aelementRsfb.Substring(1,   9),
                         NoFacture  = aelementRsfb.Substring(48,  9),
                         NoSecu          = aelementRsfb.Substring(30,  13),
                         CodeActe        = aelementRsfb.Substring(78,  5).ToUpper().Trim(),
                         NoGhs           = aelementRsfb.Substring(139, 4).ToUpper().Trim(),
                         Quantite        = UtilsLoTas.ConvertInteger(aelementRsfb.Substring(83,  3).Trim(), 0),
                         DateDebut       = datePriseCharge,
                         DateFin         = dateSortie
                     };
    }
  }
}
