namespace Quatevia.LotasBase.IDomaine
{
    //Champ d'activité PMSI
    public enum champPMSI
    {
        /// <summary>
        /// Explicit values keep stored or cast integers stable if members are reordered.
        /// </summary>
        MCO=0,
        SSR=1,
        HAD=2
    }
}
