using System.Collections.Generic;

namespace ResourceStrings
{
    /// <summary>
    /// Table des chaînes de la bibliothèque (identifiant = position dans la table)
    /// </summary>
    internal static class StringLookup
    {
        #region Table
        private static readonly Dictionary<int, string> _table = new Dictionary<int, string>
        {
            // Extensions des thèmes
            { 0, "OBE" }, { 10, "AVC" }, { 20, "CA" }, { 28, "PPH" }, { 38, "DIA_RSF" }, { 56, "DIA_RSS" },
            { 74, "RCP" }, { 84, "DPA" }, { 94, "DAN" }, { 104, "ATBIR" }, { 118, "PCC" },
            // Archive ePOP et sauvegarde (128, 152 : clés de l'App.config)
            { 128, "RepArcEpop" }, { 152, "RepTmpEpop" }, { 172, "." }, { 178, ".LOTAS.zip" }, { 202, "Ecriture archive ePOP: " },
            { 252, "LOTAS" }, { 266, "LOTAS " }, { 282, "MCO" }, { 292, "_LOTAS" }, { 308, "RESULTAT" }, { 328, "1" }, { 334, "1" },
            { 340, "/" }, { 346, ".zip" },
            // Transmission (490 : clé de l'App.config)
            { 358, "Recherche de l'archive à transmettre : " }, { 432, "*." }, { 440, "()" }, { 446, "Archive : " }, { 470, " trouvée" },
            { 490, "EpmsiURL" }, { 550, "Transmission de l'archive réussie" }, { 614, "Echec de la transmission de l'archive" },
            // ReportView (4050 : clé de l'App.config)
            { 3650, "Erreur" }, { 3754, "txt" }, { 3764, "Fichiers texte (*.txt)|*.txt" }, { 3816, "{" }, { 3822, "};" }, { 3830, "}" },
            { 3836, "Enregistrement" }, { 3862, "html" }, { 3874, "Fichiers HTML (*.html)|*.html" },
            { 3932, "Le rapport a été enregistré dans le fichier " }, { 4050, "RepRapports" }, { 4078, "/ReportView.xslt" },
            { 4114, "toolStripRapport" }, { 4138, "Edition" }, { 4158, "btnEdition.Image" }, { 4196, "btnEdition" },
            { 4222, "mnuEnregistrer.Image" }, { 4250, "mnuEnregistrer" }, { 4266, "Enregistrer" }, { 4276, "Enregistrer les lignes du rapport" },
            { 4314, "mnuEditionRapport.Image" }, { 4370, "mnuEditionRapport" }, { 4414, "Editer" }, { 4424, "Editer le rapport" },
            { 4462, "mnuImprimer.Image" }, { 4500, "mnuImprimer" }, { 4526, "Imprimer" }, { 4562, "Imprimer le rapport" },
            { 4582, "pnlRapport" }, { 4598, "wbCompteRenduAnapath" }, { 4620, "mnuImprimerOuvrir" }, { 4666, "HTML" }, { 4678, "ReportView" },
            // TreeViewMenu
            { 4702, "/menu/noeud" }, { 4738, "nom" }, { 4748, "control" }, { 4766, "Microsoft Sans Serif" }, { 4810, "trvMenu" },
            { 4828, "imgMenu.ImageStream" }, { 4884, "noeud_inactif.png" }, { 4922, "noeud_actif.png" }, { 4964, "TreeViewMenu" }
        };
        #endregion

        public static string GetString(int id)
        {
            return _table[id];
        }
    }
}
