/*
 * A single shared navigation tree whose nodes come from XML text and each bring their own screen
 * control, created by reflection. On Load, and again on RechargerTreeView, GererTreeView walks the
 * selected XML nodes recursively, building TreeNodes and a matching control for each tag into
 * controlesSpecifiques. A node click replaces CtrlParent's contents with the controls whose tag
 * equals the node's tag, then GererAffichage enables those controls and changes the icons of
 * matching top-level nodes. FileName and CtrlParent must be set before the control loads or is
 * clicked.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using Quatevia.LotasBase.Domaine;
using System.Xml.Schema;
using System.Text;
using System.Collections.Generic;

namespace Quatevia.LotasBase.Ihm
{
    public class TreeViewMenu : UserControl
    {
        string fileName;
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
        Control ctrlParent;
        public Control CtrlParent
        {
            get { return ctrlParent; }
            set { ctrlParent = value; }
        }
        string identification;
        public string Identification
        {
            get { return identification; }
            set { identification = value; }
        }
        /// <summary>
        /// Pairs of tag and control built by GererTreeView. Lookups are linear comparisons on Tag,
        /// and every pair with an equal tag is used.
        /// </summary>
        List <ControleSpecifique> controlesSpecifiques;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ImageList imgMenu;
        public System.Windows.Forms.TreeView trvMenu;

        /// <summary>
        /// Private, so the only way to get the control is GetInstance.
        /// </summary>
        private TreeViewMenu()
        {
            controlesSpecifiques = new List<ControleSpecifique>();
            InitializeComponent();
        }


        /// <summary>
        /// Méthode qui gère l'ajout des noeuds dans le treeview
        /// La méthode est récursive et prend en entrée une liste de noeuds xml
        /// </summary>
        void GererTreeView(XmlNodeList nodelist, TreeNode NodeParent)
        {
            // The list is cleared only by the top-level call; recursive calls append to the same
            // list.
            if (NodeParent == null)
                controlesSpecifiques.Clear();

            foreach (XmlNode objXmlnode in nodelist)
            {

                TreeNode objNode = new TreeNode();

                objNode.Text = objXmlnode.Attributes[ResourceStrings.StringLookup.GetString(4738)].Value;

                objNode.Tag = objXmlnode.Attributes[ResourceStrings.StringLookup.GetString(4748)].Value;

                // Assembly.CreateInstance returns null when the entry assembly has no such type,
                // and that null is stored. A type that exists but is not a Control throws
                // InvalidCastException.
                Control objCtrl = (Control)Assembly.GetEntryAssembly().CreateInstance(objXmlnode.Attributes[ResourceStrings.StringLookup.GetString(4748)].Value);

                controlesSpecifiques.Add(new ControleSpecifique(objXmlnode.Attributes[ResourceStrings.StringLookup.GetString(4748)].Value, objCtrl));


                // Children are built before this node is attached, so each subtree is complete
                // when added.
                if (objXmlnode.HasChildNodes)
                {
                    GererTreeView(objXmlnode.ChildNodes, objNode);
                }

                if (NodeParent == null)
                    trvMenu.Nodes.Add(objNode);
                else
                    NodeParent.Nodes.Add(objNode);
            }



        }




        #region Evnements
        private void TreeViewMenu_Load(object sender, EventArgs e)
        {
            XmlDocument XMLDOC = new XmlDocument();
            // LoadXml parses FileName as XML content, not as a file path.
            XMLDOC.LoadXml(fileName);

            GererTreeView(XMLDOC.SelectNodes(ResourceStrings.StringLookup.GetString(4702)), null);


            trvMenu.ExpandAll();

            GererAffichage();
        }
        /// <summary>
        /// Clearing CtrlParent first means only the controls matching the clicked tag remain. An
        /// empty tag leaves it empty, and a null CtrlParent ends in the message box.
        /// </summary>
        private void trvMenu_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                CtrlParent.Controls.Clear();

                if (!string.IsNullOrEmpty(e.Node.Tag.ToString()))
                {
                    foreach (ControleSpecifique CS in controlesSpecifiques)
                    {
                        if (e.Node.Tag.ToString() == CS.Tag)
                            CtrlParent.Controls.Add(CS.Ctrl);
                    }
                }


                trvMenu.SelectedNode = e.Node;
                GererAffichage();
            }
            catch (Exception ex1)
            {
                MessageBox.Show(ex1.Message, ResourceStrings.StringLookup.GetString(3650), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }
        #endregion


        /// <summary>
        /// Méthode qui actualise l'affichage du treeview
        /// </summary>
        public void GererAffichage()
        {
            trvMenu.Refresh();

            // Only top-level nodes are compared, so a control matched by a child node is never
            // enabled here. The break stops at the first matching root node for each control.
            foreach (ControleSpecifique CS in controlesSpecifiques)
            {
                foreach (TreeNode NK in trvMenu.Nodes)
                {
                    if (NK.Tag.ToString() == CS.Tag)
                    {
                        // Controls whose type could not be created are null and are skipped.
                        if (CS.Ctrl != null)
                            CS.Ctrl.Enabled = true;
                        NK.ImageIndex = 1;
                        NK.SelectedImageIndex = 1;
                        break;
                    }
                }
            }

            trvMenu.Refresh();
        }


        /// <summary>
        /// Méthode qui recharge le treeview
        /// </summary>
        public void RechargerTreeView()
        {
            // Clearing is required because GererTreeView only appends nodes; unlike Load, this
            // does not call GererAffichage.
            trvMenu.Nodes.Clear();


            XmlDocument XMLDOC = new XmlDocument();
            XMLDOC.LoadXml(fileName);

            GererTreeView(XMLDOC.SelectNodes(ResourceStrings.StringLookup.GetString(4702)), null);

            trvMenu.ExpandAll();
        }

        /// <summary>
        /// Created lazily by the first GetInstance call and then shared by every caller.
        /// </summary>
        static TreeViewMenu instance;
        /// <summary>
        /// Méthode qui :
        /// Offre accès à l'instance de la classe dans les autres objets de l'application
        /// Instancie automatiquement si besoin
        /// </summary>
        public static TreeViewMenu GetInstance()
        {
            if (instance == null)
                instance = new TreeViewMenu();

            return instance;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Nodes use image 0 by default, and GererAffichage switches matched nodes to image 1. The
        /// Load handler builds the tree when the control is first shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeViewMenu));
            this.trvMenu = new System.Windows.Forms.TreeView();
            this.imgMenu = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // trvMenu
            // 
            this.trvMenu.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.trvMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvMenu.Font = new System.Drawing.Font(ResourceStrings.StringLookup.GetString(4766), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trvMenu.FullRowSelect = true;
            this.trvMenu.ImageIndex = 0;
            this.trvMenu.ImageList = this.imgMenu;
            this.trvMenu.ItemHeight = 40;
            this.trvMenu.LineColor = System.Drawing.Color.FromArgb(157, 185, 235);
            this.trvMenu.Location = new System.Drawing.Point(0, 0);
            this.trvMenu.Margin = new System.Windows.Forms.Padding(0);
            this.trvMenu.Name = ResourceStrings.StringLookup.GetString(4810);
            this.trvMenu.SelectedImageIndex = 0;
            this.trvMenu.ShowNodeToolTips = true;
            this.trvMenu.Size = new System.Drawing.Size(297, 337);
            this.trvMenu.TabIndex = 0;
            this.trvMenu.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.trvMenu_NodeMouseClick);
            // 
            // imgMenu
            // 
            this.imgMenu.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(ResourceStrings.StringLookup.GetString(4828))));
            this.imgMenu.TransparentColor = System.Drawing.Color.Transparent;
            this.imgMenu.Images.SetKeyName(0, ResourceStrings.StringLookup.GetString(4884));
            this.imgMenu.Images.SetKeyName(1, ResourceStrings.StringLookup.GetString(4922));
            // 
            // TreeViewMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.trvMenu);
            this.Name = ResourceStrings.StringLookup.GetString(4964);
            this.Size = new System.Drawing.Size(297, 337);
            this.Load += new System.EventHandler(this.TreeViewMenu_Load);
            this.ResumeLayout(false);
        }
    }

}
