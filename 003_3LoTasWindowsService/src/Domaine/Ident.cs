/*
 * Plain data holder pairing a Finess value with an establishment status.
 */
namespace Quatevia.Lotas.Domaine
{
  public class Ident
  {
    public string Finess { get; set; }

    public string StatutEtablissement { get; set; }

  }
}
