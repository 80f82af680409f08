/*
 * A fixed-size dialog that loads the current recording options from VideoRecorderGlobalClass into
 * its controls and writes them all back only when OK passes its checks. AddComboBox builds the
 * three drop-down lists from enum values or the codec list, and Browse only fills the path box.
 * Cancel closes with DialogResult.Cancel and leaves the stored options unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V13;

namespace SCExplode
{
    /// <summary>
    /// Recording options: the video file, capture, codec, compression and animation type, kept in
    /// VideoRecorderGlobalClass. OK is accepted only with a file path and a codec chosen.
    /// </summary>
    class VideoRecorderCmdDlg : Form
    {
        private TextBox txtFilePath;
        private ComboBox cmbCapture;
        private ComboBox cmbCodec;
        private ComboBox cmbAnimationType;
        private CheckBox chkCompressed;

        public VideoRecorderCmdDlg()
        {
            this.Text = "SCExplode - Record Animation";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(330, 190);
            txtFilePath = new TextBox { Bounds = new Rectangle(80, 10, 205, 20), Text = VideoRecorderGlobalClass.FilePath };
            Button cmdBrowse = new Button { Bounds = new Rectangle(290, 9, 30, 22), Text = "..." };
            cmdBrowse.Click += new EventHandler(cmdBrowse_Click);
            cmbCapture = AddComboBox("Capture", 40, Enum.GetValues(typeof(VideoCapture)), VideoRecorderGlobalClass.VideoCapture);
            // With no codec chosen yet, null is passed, so the list opens with nothing selected
            // and the OK check refuses it.
            cmbCodec = AddComboBox("Codec", 70, VideoCodec.GetCodecs(),
                VideoRecorderGlobalClass.VideoCodecIsSet ? VideoRecorderGlobalClass.VideoCodec : null);
            cmbAnimationType = AddComboBox("Animation", 100, Enum.GetValues(typeof(AnimationType)), VideoRecorderGlobalClass.AnimationType);
            chkCompressed = new CheckBox { Bounds = new Rectangle(80, 130, 240, 20), Text = "Compressed", Checked = VideoRecorderGlobalClass.Compressed };
            Button cmdOK = new Button { Bounds = new Rectangle(165, 158, 75, 23), Text = "OK" };
            cmdOK.Click += new EventHandler(cmdOK_Click);
            Button cmdCancel = new Button { Bounds = new Rectangle(245, 158, 75, 23), Text = "Cancel", DialogResult = DialogResult.Cancel };
            this.CancelButton = cmdCancel;
            // The combo boxes and their labels are not in this list because AddComboBox adds them
            // to Controls itself.
            this.Controls.AddRange(new Control[] { txtFilePath, cmdBrowse, chkCompressed, cmdOK, cmdCancel,
                new Label { Bounds = new Rectangle(10, 13, 70, 20), Text = "File" } });
        }

        private ComboBox AddComboBox(string _label, int _top, System.Collections.IEnumerable _items, object _selected)
        {
            // DropDownList keeps the user from typing a value, so SelectedItem is one of the added
            // items or null.
            ComboBox comboBox = new ComboBox { Bounds = new Rectangle(80, _top, 240, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (object item in _items) comboBox.Items.Add(item);
            // A stored value that is not among the items leaves the box with no selection.
            comboBox.SelectedItem = _selected;
            this.Controls.Add(new Label { Bounds = new Rectangle(10, _top + 3, 70, 20), Text = _label });
            this.Controls.Add(comboBox);
            return comboBox;
        }

        private void cmdBrowse_Click(object sender, EventArgs e)
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Title = "SCExplode: Save Video";
            fileDialog.Filter = "AVI|*.avi";
            // Only an OK result copies the chosen name; the file itself is not created here.
            if (fileDialog.ShowDialog(this) == DialogResult.OK) txtFilePath.Text = fileDialog.FileName;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // The path is checked and stored trimmed, and a codec must be picked. Nothing is
            // written back until both checks pass, so a refused OK leaves every option as it was.
            if (txtFilePath.Text.Trim() == "") { MessageBox.Show("Choose a file for the video"); return; }
            if (cmbCodec.SelectedItem == null) { MessageBox.Show("Choose a video codec"); return; }
            VideoRecorderGlobalClass.FilePath = txtFilePath.Text.Trim();
            VideoRecorderGlobalClass.VideoCapture = (VideoCapture)cmbCapture.SelectedItem;
            VideoRecorderGlobalClass.VideoCodec = (VideoCodec)cmbCodec.SelectedItem;
            // VideoCodecIsSet marks that VideoCodec holds a real choice; the constructor reads it
            // to decide whether to preselect the codec.
            VideoRecorderGlobalClass.VideoCodecIsSet = true;
            VideoRecorderGlobalClass.Compressed = chkCompressed.Checked;
            VideoRecorderGlobalClass.AnimationType = (AnimationType)cmbAnimationType.SelectedItem;
            // Setting DialogResult closes the modal dialog and returns OK to the caller of
            // ShowDialog.
            this.DialogResult = DialogResult.OK;
        }
    }
}
