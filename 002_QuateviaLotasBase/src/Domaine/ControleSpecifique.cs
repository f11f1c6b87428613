/*
 * Pairs a string tag with a Windows Forms control. Both are given to the constructor and can be
 * replaced later through their properties; neither is checked for null.
 */
using System.Windows.Forms;

namespace Quatevia.LotasBase.Domaine
{
    public class ControleSpecifique
    {
        
        private string _tag;
        public string Tag
        {
            get {return _tag;}
            set {_tag = value;}
        }
        
        private System.Windows.Forms.Control _ctrl;
        public  System.Windows.Forms.Control  Ctrl
       {
            get {return _ctrl;}
            set {_ctrl = value;}
        }
        // constructeur
        public ControleSpecifique(string tag, System.Windows.Forms.Control ctrl)
        {
            Tag = tag;
            Ctrl = ctrl;
        }
        
    }
    
}
