// Serveur de remplacement d'e-PMSI et du serveur de téléchargement du module LOTAS (non joignables ici), sur 127.0.0.1.
// Usage : mono ServeurEpmsi.exe <port> <dossier de données> ; le dossier de données garde les archives transmises
// (archives/) et la liste des versions publiées (versions.txt). Entrée, ou un signal, l'arrête.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace ServeurEpmsi
{
    public class ServeurEpmsi
    {
        private readonly HttpListener _ecoute = new HttpListener();
        private readonly string _dossierArchives;
        private readonly string _fichierVersions;

        public ServeurEpmsi(int port, string dossierDonnees)
        {
            _ecoute.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _dossierArchives = Path.Combine(dossierDonnees, "archives");
            _fichierVersions = Path.Combine(dossierDonnees, "versions.txt");
        }

        public static void Main(string[] args)
        {
            new ServeurEpmsi(int.Parse(args[0]), args[1]).Demarrer();
            Console.WriteLine("Serveur e-PMSI de remplacement sur http://127.0.0.1:{0}/ (Entrée pour arrêter)", args[0]);
            if (Console.ReadLine() == null)
            {
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Demarrer()
        {
            Directory.CreateDirectory(_dossierArchives);
            _ecoute.Start();
            new Thread(Ecouter) { IsBackground = true }.Start();
        }

        public void Arreter()
        {
            _ecoute.Close();
        }

        private void Ecouter()
        {
            while (_ecoute.IsListening)
            {
                HttpListenerContext contexte;
                try
                {
                    contexte = _ecoute.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Repondre(contexte);
                }
                catch (Exception ex)
                {
                    Ecrire(contexte, 500, ex.Message);
                }
            }
        }

        private void Repondre(HttpListenerContext contexte)
        {
            var requete = contexte.Request.QueryString;
            switch (contexte.Request.Url.AbsolutePath.Trim('/'))
            {
                case "test":
                    Ecrire(contexte, 200, "OK");
                    break;
                case "transmission":
                    using (FileStream fichier = File.Create(Path.Combine(_dossierArchives, Path.GetFileName(requete["fichier"]))))
                    {
                        contexte.Request.InputStream.CopyTo(fichier);
                    }
                    Ecrire(contexte, 200, "OK");
                    break;
                case "infopmsi":
                    string archive = Directory.GetFiles(_dossierArchives, requete["finess"] + "." + requete["annee"] + "." + requete["periode"] + ".*")
                        .OrderBy(File.GetLastWriteTimeUtc).LastOrDefault();
                    Ecrire(contexte, 200, archive == null ? string.Empty : "Nom du fichier\t" + Path.GetFileName(archive)
                        + "\nEtat\tValidation du fichier : Validé\nSignature\t" + Md5(archive) + "\n");
                    break;
                case "archive":
                    string chemin = Path.Combine(_dossierArchives, Path.GetFileName(requete["nom"]));
                    if (!File.Exists(chemin))
                    {
                        Ecrire(contexte, 404, "Archive introuvable");
                        break;
                    }
                    byte[] contenu = File.ReadAllBytes(chemin);
                    contexte.Response.OutputStream.Write(contenu, 0, contenu.Length);
                    contexte.Response.Close();
                    break;
                case "versions":
                    Ecrire(contexte, 200, File.ReadAllText(_fichierVersions));
                    break;
                case "lotasmodule":
                    string finess = requete["finess"] ?? string.Empty;
                    Ecrire(contexte, 200, finess.Length == 9 && finess.All(char.IsDigit)
                        ? string.Format("{{\"annee\":\"{0}\",\"periode\":\"{1}\",\"statut\":\"{2}\",\"finess\":\"{3}\"}}", requete["annee"], requete["periode"], requete["statut"], finess)
                        : "<HTML><HEAD><TITLE>Not found</TITLE></HEAD><BODY>Not found</BODY></HTML>");
                    break;
                default:
                    Ecrire(contexte, 404, "Not found");
                    break;
            }
        }

        private static void Ecrire(HttpListenerContext contexte, int statut, string texte)
        {
            byte[] contenu = Encoding.UTF8.GetBytes(texte);
            contexte.Response.StatusCode = statut;
            contexte.Response.ContentType = "text/plain; charset=utf-8";
            contexte.Response.OutputStream.Write(contenu, 0, contenu.Length);
            contexte.Response.Close();
        }

        private static string Md5(string fichier)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(fichier))).Replace("-", string.Empty);
            }
        }
    }
}
