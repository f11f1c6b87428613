/*
 * Pairs a Finess value with a date, both set by the constructor.
 */
using System;

namespace Quatevia.Lotas.Domaine
{
  public class InfoAffichageLof
  {
    public string   Finess;
    public DateTime DateTt;

    public InfoAffichageLof(string f, DateTime dt) {
      Finess = f;
      DateTt = dt;
    }
  }  
}
