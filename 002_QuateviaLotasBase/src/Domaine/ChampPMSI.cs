/*
 * Holds one champPMSI value, exposed as Code through the IChampPMSI interface.
 */
using Quatevia.LotasBase.IDomaine;

namespace Quatevia.LotasBase.Domaine
{
    public class ChampPMSI: IChampPMSI
    {
        private champPMSI _champPMSI;
        public champPMSI Code 
        {
            get { return _champPMSI; }
            set { _champPMSI = value; }
        }
    }
}
