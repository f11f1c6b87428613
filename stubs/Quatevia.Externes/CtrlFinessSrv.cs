// Remplaçant de Quatevia.ControlFiness (bibliothèque du fournisseur, non disponible) : recherche dans la table Finess.db
// (texte séparé par « ; », ligne d'en-tête NoFinessJur;NoFinessGeo;RaisonSociale;Mco).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Quatevia.ControlFiness
{
    public enum NomColonne
    {
        NoFinessJur,
        NoFinessGeo,
        RaisonSociale,
        Mco
    }

    public class EtablissementFiness
    {
        public string NoFinessJur { get; set; }
        public string NoFinessGeo { get; set; }
        public string RaisonSociale { get; set; }
        public string Mco { get; set; }
    }

    public class CtrlFinessSrv
    {
        private readonly string _cheminBase;

        public CtrlFinessSrv(string cheminBase)
        {
            _cheminBase = cheminBase;
        }

        /// <summary>
        /// Etablissements dont la colonne vaut la valeur ; sans résultat, un seul enregistrement « Not found »
        /// </summary>
        public List<EtablissementFiness> RechListFinessParCol(NomColonne colonne, string valeur)
        {
            string[] lignes = File.ReadAllLines(_cheminBase);
            int index = Array.IndexOf(lignes[0].Split(';'), colonne.ToString());
            List<EtablissementFiness> resultat = lignes.Skip(1)
                .Select(ligne => ligne.Split(';'))
                .Where(cellules => cellules.Length > 3 && cellules[index] == valeur)
                .Select(cellules => new EtablissementFiness { NoFinessJur = cellules[0], NoFinessGeo = cellules[1], RaisonSociale = cellules[2], Mco = cellules[3] })
                .ToList();
            if (resultat.Count == 0)
            {
                resultat.Add(new EtablissementFiness { NoFinessJur = "Not found", NoFinessGeo = string.Empty, RaisonSociale = string.Empty, Mco = "1" });
            }
            return resultat;
        }
    }
}
