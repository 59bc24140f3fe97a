namespace Seldalia.ToolForms
{
    partial class EditShapeForm
    {
        private System.Windows.Forms.Button btnAnuluj;
        private System.Windows.Forms.Button btnZatwierdz;
        private System.Windows.Forms.Label lblRodzajKsztaltu;
        private System.Windows.Forms.ComboBox cmbKsztalt;
        private System.Windows.Forms.Label lblNazwaWarstwy;
        private System.Windows.Forms.TextBox txtNazwa;
        private System.Windows.Forms.TextBox txtSzerokosc;
        private System.Windows.Forms.Label lblWymiaryWarstwy;
        private System.Windows.Forms.TextBox txtWysokosc;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtGrubosc;
        private System.Windows.Forms.Label lblGruboscLinii;
        private System.Windows.Forms.Label lblKolorPierwszegoPlanu;
        private System.Windows.Forms.Label lblKolorTla;
        private ABDesktopControls.PatternColorButton btnKolor;
        private ABDesktopControls.PatternColorButton btnKolorWypelnienia;
        private System.ComponentModel.IContainer components;
    }
}
