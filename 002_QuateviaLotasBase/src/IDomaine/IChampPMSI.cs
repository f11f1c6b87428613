using Quatevia.LotasBase.Domaine;

namespace Quatevia.LotasBase.IDomaine
{
    /// <summary>
    /// Tells which PMSI activity field (MCO, SSR or HAD) a format describes.
    /// </summary>
    public interface IChampPMSI
    {
        /// <summary>
        /// Code identifiant du format PMSI contenu dans le fichier.
        /// </summary>
        champPMSI Code { get; set; }
    }
}
