/*
 * Shows an about dialog. At load it applies a title and background colour supplied by the caller,
 * computes a version string and a signature string, and shows them in two text boxes. Three link
 * labels each start an external process on click, using a string returned by
 * TextResources.TextDecryptor.Decrypt; the mail link appends its own visible text to that string.
 * InitializeComponent builds and lays out every control and wires all handlers from the
 * constructor. The caller must set _titre and _BackColor after construction and before Load fires.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Quatevia.ePMSI;
using Quatevia.LotasBase.Common;
namespace Quatevia.Lotas
{
 public class APropos : Form
 {
  /// <summary>
  /// Filled by CalculerVersion from Signature.CalculVersion and read only by APropos_Load right
  /// after that call.
  /// </summary>
  private string _version;
  /// <summary>
  /// Set by the caller before the form loads. labelTitre gets no text in InitializeComponent, so an
  /// unset title leaves it blank.
  /// </summary>
  public string _titre;
  /// <summary>
  /// Applied to the form in APropos_Load. If the caller never sets it, it keeps the struct default,
  /// Color.Empty.
  /// </summary>
  public Color _BackColor;
  /// <summary>
  /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
  /// </summary>
  private System.ComponentModel.IContainer components;
  private System.Windows.Forms.GroupBox groupBoxContact;
  private System.Windows.Forms.Label labelContact;
  private System.Windows.Forms.Label labelMention;
  private System.Windows.Forms.Label labelDescription;
  private System.Windows.Forms.PictureBox pictureBoxLogo;
  private System.Windows.Forms.Label labelTitre;
  private System.Windows.Forms.Label labelProduit;
  private System.Windows.Forms.Button buttonFermer;
  private System.Windows.Forms.LinkLabel linkLabelContact;
  private System.Windows.Forms.LinkLabel linkLabelMail;
  private System.Windows.Forms.LinkLabel linkLabelSite;
  private System.Windows.Forms.Label labelVersion;
  private System.Windows.Forms.Label labelSignature;
  private System.Windows.Forms.TextBox textBoxVersion;
  private System.Windows.Forms.TextBox textBoxSignature;
  [MethodImpl (MethodImplOptions.NoInlining )]
  public APropos ( )
  {
   // All control fields are null until this returns, and it also hooks up Load and the click
   // handlers.
   InitializeComponent ( );
  }

  [MethodImpl (MethodImplOptions.NoInlining )]
  private void linkLabelContact_LinkClicked ( object sender , System.Windows.Forms.LinkLabelLinkClickedEventArgs e )
  {
   try
   {
    // Passes the string for 506 to Process.Start. A Win32Exception, which Process.Start raises
    // when the target cannot be started, is caught and dropped, so the click then does nothing
    // visible.
    Process.Start ( TextResources.TextDecryptor.Decrypt ( 506 ) );
   }
   catch ( System.ComponentModel.Win32Exception )
   {
   }
  }

  [MethodImpl (MethodImplOptions.NoInlining )]
  private void buttonFermer_Click ( object sender , System.EventArgs e )
  {
   // Close on a form shown with Show also disposes it; on a form shown with ShowDialog it only
   // hides it.
   Close ( );
  }

  [MethodImpl (MethodImplOptions.NoInlining )]
  private void linkLabelSite_LinkClicked ( object sender , System.Windows.Forms.LinkLabelLinkClickedEventArgs e )
  {
   try
   {
    // Same pattern as the contact link, using the string for 606.
    Process.Start ( TextResources.TextDecryptor.Decrypt ( 606 ) );
   }
   catch ( System.ComponentModel.Win32Exception )
   {
   }
  }

  [MethodImpl (MethodImplOptions.NoInlining )]
  private void linkLabelMail_LinkClicked ( object sender , System.Windows.Forms.LinkLabelLinkClickedEventArgs e )
  {
   try
   {
    // The target is the string for 660 followed by the link's visible text, so changing
    // linkLabelMail.Text also changes what gets launched.
    Process.Start ( TextResources.TextDecryptor.Decrypt ( 660 ) + linkLabelMail.Text );
   }
   catch ( System.ComponentModel.Win32Exception )
   {
   }
  }

  [MethodImpl (MethodImplOptions.NoInlining )]
  private void APropos_Load ( object sender , System.EventArgs e )
  {
   labelTitre.Text = _titre;
   // Must run before the next line, which reads the field it fills. If it throws, the
   // LotasException leaves this handler and the remaining lines are skipped.
   CalculerVersion ( );
   textBoxVersion.Text = _version;
   // The signature comes straight from Basket.CalculateEpopSigning and is not kept in a field.
   textBoxSignature.Text = Quatevia.ePMSI.Basket.CalculateEpopSigning ( );
   this.BackColor = _BackColor;
  }

  [MethodImpl (MethodImplOptions.NoInlining )]
  private void CalculerVersion ( )
  {
   try
   {
    _version = Signature.CalculVersion ( );
   }
   catch ( System.Exception ex )
   {
    // Rewraps any failure with its message, stack trace and inner exception. new StackFrame() with
    // no arguments describes the current method, so the last argument is this method's own name;
    // the NoInlining attribute keeps it as a separate frame.
    throw new Quatevia.LotasBase.Common.LotasException ( ex.Message , ex.StackTrace , ex , new System.Diagnostics.StackFrame ( ).GetMethod ( ).Name );
   }
  }

  [MethodImpl (MethodImplOptions.NoInlining )]
  protected override void Dispose ( bool disposing )
  {
   // Releases the container only on an explicit dispose. When disposing is false, only the base
   // class cleanup runs.
   if ( disposing && components != null )
   {
    components.Dispose ( );
   }

   base.Dispose ( disposing );
  }

  [MethodImpl (MethodImplOptions.NoInlining )]
  private void InitializeComponent ( )
  {
   // Reads the logo image from the form's embedded resources, keyed by the string for 1160.
   System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager ( typeof ( APropos ) );
   groupBoxContact = new System.Windows.Forms.GroupBox ( );
   linkLabelContact = new System.Windows.Forms.LinkLabel ( );
   labelContact = new System.Windows.Forms.Label ( );
   labelMention = new System.Windows.Forms.Label ( );
   labelDescription = new System.Windows.Forms.Label ( );
   pictureBoxLogo = new System.Windows.Forms.PictureBox ( );
   labelTitre = new System.Windows.Forms.Label ( );
   labelProduit = new System.Windows.Forms.Label ( );
   buttonFermer = new System.Windows.Forms.Button ( );
   linkLabelMail = new System.Windows.Forms.LinkLabel ( );
   linkLabelSite = new System.Windows.Forms.LinkLabel ( );
   labelVersion = new System.Windows.Forms.Label ( );
   labelSignature = new System.Windows.Forms.Label ( );
   textBoxVersion = new System.Windows.Forms.TextBox ( );
   textBoxSignature = new System.Windows.Forms.TextBox ( );
   // Layout and picture-box initialisation pause here and resume at the end, so the property
   // settings below cause one layout pass instead of one per change.
   groupBoxContact.SuspendLayout ( );
   ( (System.ComponentModel.ISupportInitialize) pictureBoxLogo ).BeginInit ( );
   this.SuspendLayout ( );
   // 
   // groupBoxContact
   // 
   groupBoxContact.Controls.Add ( linkLabelContact );
   groupBoxContact.Controls.Add ( labelContact );
   // Every font in the dialog uses the family name from the string for 678; only size and bold or
   // regular differ, so that one string sets the typeface of the whole form.
   groupBoxContact.Font = new System.Drawing.Font (
    TextResources.TextDecryptor.Decrypt ( 678 ) , 8.25F , System.Drawing.FontStyle.Bold , System.Drawing.GraphicsUnit.Point , ( (byte) ( 0 ) ) );
   // Child positions inside this group box are relative to it. linkLabelContact at (8, 84)
   // therefore sits at (241 + 8, 86 + 84) = (249, 170) on the form.
   groupBoxContact.Location = new System.Drawing.Point ( 241 , 86 );
   groupBoxContact.Name = TextResources.TextDecryptor.Decrypt ( 722 );
   groupBoxContact.Size = new System.Drawing.Size ( 240 , 112 );
   groupBoxContact.TabIndex = 22;
   groupBoxContact.TabStop = false;
   groupBoxContact.Text = TextResources.TextDecryptor.Decrypt ( 736 );
   // 
   // linkLabelContact
   // 
   linkLabelContact.AutoSize = true;
   linkLabelContact.Font = new System.Drawing.Font (
    TextResources.TextDecryptor.Decrypt ( 678 ) , 8.25F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( (byte) ( 0 ) ) );
   linkLabelContact.Location = new System.Drawing.Point ( 8 , 84 );
   linkLabelContact.Name = TextResources.TextDecryptor.Decrypt ( 750 );
   linkLabelContact.Size = new System.Drawing.Size ( 59 , 13 );
   // labelVersion also uses TabIndex 25, but tab order is kept per container, and this link sits
   // in groupBoxContact while labelVersion sits on the form.
   linkLabelContact.TabIndex = 25;
   linkLabelContact.TabStop = true;
   linkLabelContact.Text = TextResources.TextDecryptor.Decrypt ( 766 );
   linkLabelContact.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler ( linkLabelContact_LinkClicked );
   // 
   // labelContact
   // 
   labelContact.Font = new System.Drawing.Font (
    TextResources.TextDecryptor.Decrypt ( 678 ) , 8.25F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( (byte) ( 0 ) ) );
   labelContact.Location = new System.Drawing.Point ( 8 , 16 );
   labelContact.Name = TextResources.TextDecryptor.Decrypt ( 798 );
   labelContact.Size = new System.Drawing.Size ( 224 , 56 );
   labelContact.TabIndex = 13;
   labelContact.Text = TextResources.TextDecryptor.Decrypt ( 814 );
   // 
   // labelMention
   // 
   labelMention.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
   labelMention.Font = new System.Drawing.Font (
    TextResources.TextDecryptor.Decrypt ( 678 ) , 8.25F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( (byte) ( 0 ) ) );
   labelMention.Location = new System.Drawing.Point ( 14 , 206 );
   labelMention.Name = TextResources.TextDecryptor.Decrypt ( 992 );
   labelMention.Size = new System.Drawing.Size ( 208 , 31 );
   labelMention.TabIndex = 21;
   labelMention.Text = TextResources.TextDecryptor.Decrypt ( 1008 );
   labelMention.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
   // 
   // labelDescription
   // 
   labelDescription.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
   labelDescription.Font = new System.Drawing.Font (
    TextResources.TextDecryptor.Decrypt ( 678 ) , 8.25F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( (byte) ( 0 ) ) );
   labelDescription.Location = new System.Drawing.Point ( 14 , 158 );
   labelDescription.Name = TextResources.TextDecryptor.Decrypt ( 1074 );
   labelDescription.Size = new System.Drawing.Size ( 208 , 40 );
   labelDescription.TabIndex = 20;
   labelDescription.Text = TextResources.TextDecryptor.Decrypt ( 1090 );
   labelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
   // 
   // pictureBoxLogo
   // 
   pictureBoxLogo.BackColor = System.Drawing.Color.Transparent;
   pictureBoxLogo.Image = ( (System.Drawing.Image) ( resources.GetObject ( TextResources.TextDecryptor.Decrypt ( 1160 ) ) ) );
   pictureBoxLogo.Location = new System.Drawing.Point ( 14 , 13 );
   pictureBoxLogo.Name = TextResources.TextDecryptor.Decrypt ( 1198 );
   pictureBoxLogo.Size = new System.Drawing.Size ( 85 , 59 );
   // AutoSize resizes the box to fit its image, so the 85 x 59 size set above gives way to the
   // image's own dimensions.
   pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
   pictureBoxLogo.TabIndex = 17;
   pictureBoxLogo.TabStop = false;
   // 
   // labelTitre
   // 
   labelTitre.Font = new System.Drawing.Font (
    TextResources.TextDecryptor.Decrypt ( 678 ) , 10F , System.Drawing.FontStyle.Bold , System.Drawing.GraphicsUnit.Point , ( (byte) ( 0 ) ) );
   labelTitre.ForeColor = System.Drawing.Color.Navy;
   labelTitre.Location = new System.Drawing.Point ( 230 , 29 );
   labelTitre.Name = TextResources.TextDecryptor.Decrypt ( 1224 );
   labelTitre.Size = new System.Drawing.Size ( 248 , 32 );
   labelTitre.TabIndex = 16;
   labelTitre.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
   // 
   // labelProduit
   // 
   labelProduit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
   labelProduit.Font = new System.Drawing.Font (
    TextResources.TextDecryptor.Decrypt ( 678 ) , 8.25F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( (byte) ( 0 ) ) );
   labelProduit.Location = new System.Drawing.Point ( 14 , 86 );
   labelProduit.Name = TextResources.TextDecryptor.Decrypt ( 1248 );
   labelProduit.Size = new System.Drawing.Size ( 208 , 64 );
   labelProduit.TabIndex = 15;
   labelProduit.Text = TextResources.TextDecryptor.Decrypt ( 1262 );
   labelProduit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
   // 
   // buttonFermer
   // 
   buttonFermer.Font = new System.Drawing.Font (
    TextResources.TextDecryptor.Decrypt ( 678 ) , 8F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( (byte) ( 0 ) ) );
   // Sits against the bottom-right of the 490 x 387 client area. The right edge is 406 + 75 = 481
   // and the bottom is 352 + 23 = 375, leaving margins of 9 and 12 pixels.
   buttonFermer.Location = new System.Drawing.Point ( 406 , 352 );
   buttonFermer.Name = TextResources.TextDecryptor.Decrypt ( 1506 );
   buttonFermer.Size = new System.Drawing.Size ( 75 , 23 );
   buttonFermer.TabIndex = 14;
   buttonFermer.Text = TextResources.TextDecryptor.Decrypt ( 1520 );
   buttonFermer.Click += new System.EventHandler ( buttonFermer_Click );
   // 
   // linkLabelMail
   // 
   linkLabelMail.AutoSize = true;
   linkLabelMail.Font = new System.Drawing.Font (
    TextResources.TextDecryptor.Decrypt ( 678 ) , 8.25F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( (byte) ( 0 ) ) );
   linkLabelMail.Location = new System.Drawing.Point ( 14 , 241 );
   linkLabelMail.Name = TextResources.TextDecryptor.Decrypt ( 1528 );
   linkLabelMail.Size = new System.Drawing.Size ( 108 , 13 );
   linkLabelMail.TabIndex = 23;
   linkLabelMail.TabStop = true;
   // This text is also the suffix of the string launched by linkLabelMail_LinkClicked.
   linkLabelMail.Text = TextResources.TextDecryptor.Decrypt ( 1552 );
   linkLabelMail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler ( linkLabelMail_LinkClicked );
   // 
   // linkLabelSite
   // 
   linkLabelSite.AutoSize = true;
   linkLabelSite.Font = new System.Drawing.Font (
    TextResources.TextDecryptor.Decrypt ( 678 ) , 8.25F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( (byte) ( 0 ) ) );
   linkLabelSite.Location = new System.Drawing.Point ( 238 , 215 );
   linkLabelSite.Name = TextResources.TextDecryptor.Decrypt ( 1598 );
   linkLabelSite.Size = new System.Drawing.Size ( 222 , 13 );
   linkLabelSite.TabIndex = 24;
   linkLabelSite.TabStop = true;
   linkLabelSite.Text = TextResources.TextDecryptor.Decrypt ( 1614 );
   linkLabelSite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler ( linkLabelSite_LinkClicked );
   // 
   // labelVersion
   // 
   labelVersion.AutoSize = true;
   labelVersion.Location = new System.Drawing.Point ( 13 , 273 );
   labelVersion.Name = TextResources.TextDecryptor.Decrypt ( 1710 );
   labelVersion.Size = new System.Drawing.Size ( 81 , 13 );
   labelVersion.TabIndex = 25;
   labelVersion.Text = TextResources.TextDecryptor.Decrypt ( 1726 );
   // 
   // labelSignature
   // 
   labelSignature.AutoSize = true;
   labelSignature.Location = new System.Drawing.Point ( 11 , 307 );
   labelSignature.Name = TextResources.TextDecryptor.Decrypt ( 1760 );
   labelSignature.Size = new System.Drawing.Size ( 81 , 13 );
   labelSignature.TabIndex = 26;
   labelSignature.Text = TextResources.TextDecryptor.Decrypt ( 1776 );
   // 
   // textBoxVersion
   // 
   textBoxVersion.Location = new System.Drawing.Point ( 100 , 270 );
   textBoxVersion.Name = TextResources.TextDecryptor.Decrypt ( 1808 );
   textBoxVersion.Size = new System.Drawing.Size ( 373 , 20 );
   textBoxVersion.TabIndex = 27;
   // 
   // textBoxSignature
   // 
   textBoxSignature.Location = new System.Drawing.Point ( 100 , 304 );
   textBoxSignature.Name = TextResources.TextDecryptor.Decrypt ( 1828 );
   textBoxSignature.Size = new System.Drawing.Size ( 373 , 20 );
   textBoxSignature.TabIndex = 28;
   // 
   // APropos
   // 
   this.AutoScaleDimensions = new System.Drawing.SizeF ( 6F , 13F );
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   ClientSize = new System.Drawing.Size ( 490 , 387 );
   // Add order sets the z-order: the first control added is in front.
   this.Controls.Add ( textBoxSignature );
   this.Controls.Add ( textBoxVersion );
   this.Controls.Add ( labelSignature );
   this.Controls.Add ( labelVersion );
   this.Controls.Add ( linkLabelSite );
   this.Controls.Add ( linkLabelMail );
   this.Controls.Add ( groupBoxContact );
   this.Controls.Add ( labelMention );
   this.Controls.Add ( labelDescription );
   this.Controls.Add ( pictureBoxLogo );
   this.Controls.Add ( labelTitre );
   this.Controls.Add ( labelProduit );
   this.Controls.Add ( buttonFermer );
   // The fixed dialog border stops the user from resizing, so the absolute positions above stay
   // valid.
   FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
   this.Name = TextResources.TextDecryptor.Decrypt ( 1846 );
   StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
   this.Text = TextResources.TextDecryptor.Decrypt ( 1864 );
   // APropos_Load runs once, just before the form is first shown.
   Load += new System.EventHandler ( APropos_Load );
   // Resuming with false and then calling PerformLayout applies the deferred layout once, first
   // for the group box and then for the form.
   groupBoxContact.ResumeLayout ( false );
   groupBoxContact.PerformLayout ( );
   ( (System.ComponentModel.ISupportInitialize) pictureBoxLogo ).EndInit ( );
   this.ResumeLayout ( false );
   this.PerformLayout ( );
  }

 }

}
