/*
 * Groups one IChampPMSI with the list of IChampFormat fields that go with it.
 */
using System.Collections.Generic;
using Quatevia.LotasBase.IDomaine;

namespace Quatevia.LotasBase.Domaine
{
    public class Format: IFormat
    {
        private IChampPMSI _ChampPMSI;
        public IChampPMSI ChampPMSI
        {
            get { return _ChampPMSI; }
            set { _ChampPMSI = value; }
        }


        private List<IChampFormat> _champFormat;
        public List<IChampFormat> ChampFormat
        {
            get { return _champFormat; }
            set { _champFormat = value; }
        }

        /// <summary>
        /// The list starts empty so that fields can be added at once; ChampPMSI stays null until it
        /// is assigned.
        /// </summary>
        public Format()
        {
            _champFormat = new List<IChampFormat>();
            
        }
    }
}
