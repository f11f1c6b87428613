/*
 * Defines four operation states with explicit integer values 0 to 3, which fixes each member's
 * numeric value.
 */
namespace Quatevia.LotasBase.Domaine
{
    //Statut d'une opération
    public enum Statut
    {
        Inactive=0,
        Active=1,
        Public=2,
        PSPH=3
    }
}
