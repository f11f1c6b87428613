using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// les tests partagent les réglages du programme (répertoires, adresse e-PMSI) : ils passent l'un après l'autre
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quatevia.Lotas.Tests
{
    /// <summary>
    /// Point d'entrée : un processus qui exécute cet assemblage en fait l'assemblage d'entrée
    /// </summary>
    public static class Programme
    {
        public static void Main(string[] args)
        {
            // Only the single argument "menu" does anything; it prints the result of the menu
            // test.
            if (args.Length == 1 && args[0] == "menu")
            {
                Console.WriteLine(TreeViewMenuTests.OuvrirLeMenuEtCliquer());
            }
        }
    }

    internal static class Outils
    {
        public static string NouveauDossier()
        {
            string dossier = Path.Combine(Path.GetTempPath(), "lotas-tests", Path.GetRandomFileName());
            Directory.CreateDirectory(dossier);
            return dossier;
        }

        /// <summary>
        /// Démarre le serveur de remplacement sur un port libre et y pointe le réglage EpmsiURL du programme
        /// </summary>
        public static ServeurEpmsi.ServeurEpmsi DemarrerServeur(string dossierDonnees)
        {
            // Port 0 lets the system choose a free port. The listener is stopped so the server can
            // bind that port.
            TcpListener ecoute = new TcpListener(IPAddress.Loopback, 0);
            ecoute.Start();
            int port = ((IPEndPoint)ecoute.LocalEndpoint).Port;
            ecoute.Stop();
            var serveur = new ServeurEpmsi.ServeurEpmsi(port, dossierDonnees);
            serveur.Demarrer();
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings["EpmsiURL"].Value = "http://127.0.0.1:" + port + "/";
            // Saved to the executable's configuration file, so later tests and runs read the last
            // port written.
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            // RefreshSection ne fait rien sous Mono : sa configuration en cache est oubliée pour être relue
            object systeme = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            FieldInfo cache = systeme.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance);
            // When the field is absent, nothing is cleared.
            if (cache != null)
            {
                cache.SetValue(systeme, null);
            }
            return serveur;
        }

        /// <summary>
        /// Exécute l'action en répondant à ses boîtes modales : le dialogue de fichier reçoit le fichier donné,
        /// les messages sont fermés ; rend le texte des messages
        /// </summary>
        public static List<string> Dialogues(Action action, FileDialog dialogue = null, string fichier = null)
        {
            var messages = new List<string>();
            // A WinForms timer ticks on the UI thread while messages are pumped, which includes
            // the modal loop of each box the action opens.
            var minuterie = new Timer { Interval = 200 };
            minuterie.Tick += (s, e) =>
            {
                // Boxes are found by the type name MessageBoxForm and read through its msgbox_text
                // field. ToList comes first because closing a form changes OpenForms.
                foreach (Form boite in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    messages.Add((string)Champ(boite, "msgbox_text"));
                    boite.Close();
                }
                var nomFichier = dialogue == null ? null : (ComboBox)Champ(dialogue, "fileNameComboBox");
                if (fichier != null && nomFichier != null && nomFichier.Visible)
                {
                    nomFichier.Text = fichier;
                    // Clearing fichier means the dialog is filled and confirmed only once.
                    fichier = null;
                    ((Button)Champ(dialogue, "openSaveButton")).PerformClick();
                }
            };
            minuterie.Start();
            try
            {
                action();
            }
            finally
            {
                // Stopped even when the action throws, so the timer cannot answer dialogs of a
                // later test.
                minuterie.Stop();
            }
            return messages;
        }

        public static object Champ(object objet, string nom)
        {
            // Walks the base types because GetField does not return private fields declared on a
            // base class. Returns null when no type declares the field.
            for (Type type = objet.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo champ = type.GetField(nom, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (champ != null)
                {
                    return champ.GetValue(objet);
                }
            }
            return null;
        }

        public static void Appeler(object objet, string methode, params object[] arguments)
        {
            // Only non-public instance methods are found; for any other name GetMethod gives null
            // and Invoke fails on it.
            objet.GetType().GetMethod(methode, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(objet, arguments);
        }
    }
}
