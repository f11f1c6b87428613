/*
 * Groups a PMSI activity code holder with the list of field descriptions that make up one record
 * format.
 */
using System.Collections.Generic;

namespace Quatevia.LotasBase.IDomaine
{
    public interface IFormat
    {
        IChampPMSI ChampPMSI { get; set; }
        List<IChampFormat> ChampFormat { get; set; }
    }
}
