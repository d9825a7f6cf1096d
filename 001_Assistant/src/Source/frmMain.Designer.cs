using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using GarteVo.My;
using GarteVo.My.Resources;

namespace GarteVo
{
    [DesignerGenerated()]
    public class startupForm : System.Windows.Forms.Form
    {

        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(startupForm));
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.panelDownloadChampionList = new System.Windows.Forms.Panel();
            this.btnForceChampionListDownload = new System.Windows.Forms.Button();
            this.lblChampionListDownloadAction = new System.Windows.Forms.Label();
            this.panelReloadLocalCopy = new System.Windows.Forms.Panel();
            this.btnReloadChampionListLocalCopy = new System.Windows.Forms.Button();
            this.lblChampionListLocalCopyAction = new System.Windows.Forms.Label();
            this.lbChampions = new System.Windows.Forms.ListBox();
            this.lblChampionsLoadedInfo = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.btnDefaultChampionListURL = new System.Windows.Forms.Button();
            this.txtboxChampionListURL = new System.Windows.Forms.TextBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageChampions = new System.Windows.Forms.TabPage();
            this.tabPageCooldowns = new System.Windows.Forms.TabPage();
            this.GroupBox3 = new System.Windows.Forms.GroupBox();
            this.lblCooldownsLoadedInfo = new System.Windows.Forms.Label();
            this.panelCooldownListDownload = new System.Windows.Forms.Panel();
            this.btnForceCooldownListDownload = new System.Windows.Forms.Button();
            this.lblCooldownListDownloadAction = new System.Windows.Forms.Label();
            this.panelReloadLocalCooldownList = new System.Windows.Forms.Panel();
            this.btnReloadCooldownListLocalCopy = new System.Windows.Forms.Button();
            this.lblCooldownListLocalCopyAction = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.btnCooldownListDefaultURL = new System.Windows.Forms.Button();
            this.txtboxCooldownListURL = new System.Windows.Forms.TextBox();
            this.tabPageSettings = new System.Windows.Forms.TabPage();
            this.GroupBox5 = new System.Windows.Forms.GroupBox();
            this.btnTestWarningSound = new System.Windows.Forms.Button();
            this.cbPlayWarningSound = new System.Windows.Forms.CheckBox();
            this.GroupBox4 = new System.Windows.Forms.GroupBox();
            this.cbTransBackground = new System.Windows.Forms.CheckBox();
            this.Label6 = new System.Windows.Forms.Label();
            this.txtboxDisplayFormY = new System.Windows.Forms.TextBox();
            this.txtboxDisplayFormX = new System.Windows.Forms.TextBox();
            this.btnChooseBGColour = new System.Windows.Forms.Button();
            this.lblDisplayBGColour = new System.Windows.Forms.Label();
            this.lblTransparencyDisplay = new System.Windows.Forms.Label();
            this.trackbarTransparency = new System.Windows.Forms.TrackBar();
            this.Label5 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.GroupBox2 = new System.Windows.Forms.GroupBox();
            this.panelNotesLocationSave = new System.Windows.Forms.Panel();
            this.lblNotesLocationSavedAction = new System.Windows.Forms.Label();
            this.btnSaveNotesLocation = new System.Windows.Forms.Button();
            this.lblMyNotesAction = new System.Windows.Forms.Label();
            this.btnLocateNotesDefaultLocation = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtboxNotesLocation = new System.Windows.Forms.TextBox();
            this.btnStartAssistant = new System.Windows.Forms.Button();
            this.cbAutoStart = new System.Windows.Forms.CheckBox();
            this.btnStopAssistant = new System.Windows.Forms.Button();
            this.timerChampionListDownloadAction = new System.Windows.Forms.Timer(this.components);
            this.timerChampionListLocalCopyDownloadAction = new System.Windows.Forms.Timer(this.components);
            this.timerNotesLocationSavedAction = new System.Windows.Forms.Timer(this.components);
            this.timerActivateStartButton = new System.Windows.Forms.Timer(this.components);
            this.timerCooldownListDownloadAction = new System.Windows.Forms.Timer(this.components);
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.GroupBox1.SuspendLayout();
            this.panelDownloadChampionList.SuspendLayout();
            this.panelReloadLocalCopy.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageChampions.SuspendLayout();
            this.tabPageCooldowns.SuspendLayout();
            this.GroupBox3.SuspendLayout();
            this.panelCooldownListDownload.SuspendLayout();
            this.panelReloadLocalCooldownList.SuspendLayout();
            this.tabPageSettings.SuspendLayout();
            this.GroupBox5.SuspendLayout();
            this.GroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.trackbarTransparency).BeginInit();
            this.GroupBox2.SuspendLayout();
            this.panelNotesLocationSave.SuspendLayout();
            this.SuspendLayout();
            // 
            // GroupBox1
            // 
            this.GroupBox1.Controls.Add(this.panelDownloadChampionList);
            this.GroupBox1.Controls.Add(this.panelReloadLocalCopy);
            this.GroupBox1.Controls.Add(this.lbChampions);
            this.GroupBox1.Controls.Add(this.lblChampionsLoadedInfo);
            this.GroupBox1.Controls.Add(this.Label1);
            this.GroupBox1.Controls.Add(this.btnDefaultChampionListURL);
            this.GroupBox1.Controls.Add(this.txtboxChampionListURL);
            this.GroupBox1.Location = new System.Drawing.Point(6, 6);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new System.Drawing.Size(456, 426);
            this.GroupBox1.TabIndex = 0;
            this.GroupBox1.TabStop = false;
            this.GroupBox1.Text = "Champion List";
            // 
            // panelDownloadChampionList
            // 
            this.panelDownloadChampionList.Controls.Add(this.btnForceChampionListDownload);
            this.panelDownloadChampionList.Controls.Add(this.lblChampionListDownloadAction);
            this.panelDownloadChampionList.Location = new System.Drawing.Point(249, 29);
            this.panelDownloadChampionList.Name = "panelDownloadChampionList";
            this.panelDownloadChampionList.Size = new System.Drawing.Size(200, 31);
            this.panelDownloadChampionList.TabIndex = 14;
            // 
            // btnForceChampionListDownload
            // 
            this.btnForceChampionListDownload.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnForceChampionListDownload.Location = new System.Drawing.Point(3, 4);
            this.btnForceChampionListDownload.Name = "btnForceChampionListDownload";
            this.btnForceChampionListDownload.Size = new System.Drawing.Size(75, 23);
            this.btnForceChampionListDownload.TabIndex = 6;
            this.btnForceChampionListDownload.Text = "Download";
            this.btnForceChampionListDownload.UseVisualStyleBackColor = true;
            // 
            // lblChampionListDownloadAction
            // 
            this.lblChampionListDownloadAction.AutoSize = true;
            this.lblChampionListDownloadAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            this.lblChampionListDownloadAction.ForeColor = System.Drawing.Color.Lime;
            this.lblChampionListDownloadAction.Location = new System.Drawing.Point(84, 8);
            this.lblChampionListDownloadAction.Name = "lblChampionListDownloadAction";
            this.lblChampionListDownloadAction.Size = new System.Drawing.Size(0, 16);
            this.lblChampionListDownloadAction.TabIndex = 10;
            // 
            // panelReloadLocalCopy
            // 
            this.panelReloadLocalCopy.Controls.Add(this.btnReloadChampionListLocalCopy);
            this.panelReloadLocalCopy.Controls.Add(this.lblChampionListLocalCopyAction);
            this.panelReloadLocalCopy.Location = new System.Drawing.Point(84, 66);
            this.panelReloadLocalCopy.Margin = new System.Windows.Forms.Padding(2);
            this.panelReloadLocalCopy.Name = "panelReloadLocalCopy";
            this.panelReloadLocalCopy.Size = new System.Drawing.Size(241, 31);
            this.panelReloadLocalCopy.TabIndex = 13;
            // 
            // btnReloadChampionListLocalCopy
            // 
            this.btnReloadChampionListLocalCopy.Location = new System.Drawing.Point(4, 4);
            this.btnReloadChampionListLocalCopy.Name = "btnReloadChampionListLocalCopy";
            this.btnReloadChampionListLocalCopy.Size = new System.Drawing.Size(111, 23);
            this.btnReloadChampionListLocalCopy.TabIndex = 8;
            this.btnReloadChampionListLocalCopy.Text = "Reload Local Copy";
            this.btnReloadChampionListLocalCopy.UseVisualStyleBackColor = true;
            // 
            // lblChampionListLocalCopyAction
            // 
            this.lblChampionListLocalCopyAction.AutoSize = true;
            this.lblChampionListLocalCopyAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            this.lblChampionListLocalCopyAction.ForeColor = System.Drawing.Color.Lime;
            this.lblChampionListLocalCopyAction.Location = new System.Drawing.Point(162, 7);
            this.lblChampionListLocalCopyAction.Name = "lblChampionListLocalCopyAction";
            this.lblChampionListLocalCopyAction.Size = new System.Drawing.Size(0, 16);
            this.lblChampionListLocalCopyAction.TabIndex = 11;
            // 
            // lbChampions
            // 
            this.lbChampions.FormattingEnabled = true;
            this.lbChampions.Location = new System.Drawing.Point(6, 151);
            this.lbChampions.Name = "lbChampions";
            this.lbChampions.Size = new System.Drawing.Size(444, 264);
            this.lbChampions.TabIndex = 9;
            // 
            // lblChampionsLoadedInfo
            // 
            this.lblChampionsLoadedInfo.AutoSize = true;
            this.lblChampionsLoadedInfo.ForeColor = System.Drawing.Color.Lime;
            this.lblChampionsLoadedInfo.Location = new System.Drawing.Point(6, 121);
            this.lblChampionsLoadedInfo.Name = "lblChampionsLoadedInfo";
            this.lblChampionsLoadedInfo.Size = new System.Drawing.Size(0, 13);
            this.lblChampionsLoadedInfo.TabIndex = 7;
            this.lblChampionsLoadedInfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(6, 19);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(192, 13);
            this.Label1.TabIndex = 5;
            this.Label1.Text = "URL to RAW PasteBin Champions List:";
            // 
            // btnDefaultChampionListURL
            // 
            this.btnDefaultChampionListURL.Location = new System.Drawing.Point(6, 70);
            this.btnDefaultChampionListURL.Name = "btnDefaultChampionListURL";
            this.btnDefaultChampionListURL.Size = new System.Drawing.Size(75, 23);
            this.btnDefaultChampionListURL.TabIndex = 2;
            this.btnDefaultChampionListURL.Text = "Default URL";
            this.btnDefaultChampionListURL.UseVisualStyleBackColor = true;
            // 
            // txtboxChampionListURL
            // 
            this.txtboxChampionListURL.Location = new System.Drawing.Point(6, 35);
            this.txtboxChampionListURL.Name = "txtboxChampionListURL";
            this.txtboxChampionListURL.Size = new System.Drawing.Size(238, 20);
            this.txtboxChampionListURL.TabIndex = 1;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageChampions);
            this.tabControl.Controls.Add(this.tabPageCooldowns);
            this.tabControl.Controls.Add(this.tabPageSettings);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(476, 463);
            this.tabControl.TabIndex = 1;
            // 
            // tabPageChampions
            // 
            this.tabPageChampions.Controls.Add(this.GroupBox1);
            this.tabPageChampions.Location = new System.Drawing.Point(4, 22);
            this.tabPageChampions.Name = "tabPageChampions";
            this.tabPageChampions.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageChampions.Size = new System.Drawing.Size(468, 437);
            this.tabPageChampions.TabIndex = 0;
            this.tabPageChampions.Text = "Champions";
            this.tabPageChampions.UseVisualStyleBackColor = true;
            // 
            // tabPageCooldowns
            // 
            this.tabPageCooldowns.Controls.Add(this.GroupBox3);
            this.tabPageCooldowns.Location = new System.Drawing.Point(4, 22);
            this.tabPageCooldowns.Name = "tabPageCooldowns";
            this.tabPageCooldowns.Size = new System.Drawing.Size(468, 437);
            this.tabPageCooldowns.TabIndex = 2;
            this.tabPageCooldowns.Text = "Cooldowns";
            this.tabPageCooldowns.UseVisualStyleBackColor = true;
            // 
            // GroupBox3
            // 
            this.GroupBox3.Controls.Add(this.lblCooldownsLoadedInfo);
            this.GroupBox3.Controls.Add(this.panelCooldownListDownload);
            this.GroupBox3.Controls.Add(this.panelReloadLocalCooldownList);
            this.GroupBox3.Controls.Add(this.Label4);
            this.GroupBox3.Controls.Add(this.btnCooldownListDefaultURL);
            this.GroupBox3.Controls.Add(this.txtboxCooldownListURL);
            this.GroupBox3.Location = new System.Drawing.Point(3, 8);
            this.GroupBox3.Name = "GroupBox3";
            this.GroupBox3.Size = new System.Drawing.Size(462, 126);
            this.GroupBox3.TabIndex = 0;
            this.GroupBox3.TabStop = false;
            this.GroupBox3.Text = "Cooldowns List";
            // 
            // lblCooldownsLoadedInfo
            // 
            this.lblCooldownsLoadedInfo.AutoSize = true;
            this.lblCooldownsLoadedInfo.ForeColor = System.Drawing.Color.Lime;
            this.lblCooldownsLoadedInfo.Location = new System.Drawing.Point(9, 104);
            this.lblCooldownsLoadedInfo.Name = "lblCooldownsLoadedInfo";
            this.lblCooldownsLoadedInfo.Size = new System.Drawing.Size(0, 13);
            this.lblCooldownsLoadedInfo.TabIndex = 20;
            this.lblCooldownsLoadedInfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panelCooldownListDownload
            // 
            this.panelCooldownListDownload.Controls.Add(this.btnForceCooldownListDownload);
            this.panelCooldownListDownload.Controls.Add(this.lblCooldownListDownloadAction);
            this.panelCooldownListDownload.Location = new System.Drawing.Point(252, 27);
            this.panelCooldownListDownload.Name = "panelCooldownListDownload";
            this.panelCooldownListDownload.Size = new System.Drawing.Size(200, 31);
            this.panelCooldownListDownload.TabIndex = 19;
            // 
            // btnForceCooldownListDownload
            // 
            this.btnForceCooldownListDownload.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnForceCooldownListDownload.Location = new System.Drawing.Point(3, 4);
            this.btnForceCooldownListDownload.Name = "btnForceCooldownListDownload";
            this.btnForceCooldownListDownload.Size = new System.Drawing.Size(75, 23);
            this.btnForceCooldownListDownload.TabIndex = 6;
            this.btnForceCooldownListDownload.Text = "Download";
            this.btnForceCooldownListDownload.UseVisualStyleBackColor = true;
            // 
            // lblCooldownListDownloadAction
            // 
            this.lblCooldownListDownloadAction.AutoSize = true;
            this.lblCooldownListDownloadAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            this.lblCooldownListDownloadAction.ForeColor = System.Drawing.Color.Lime;
            this.lblCooldownListDownloadAction.Location = new System.Drawing.Point(84, 8);
            this.lblCooldownListDownloadAction.Name = "lblCooldownListDownloadAction";
            this.lblCooldownListDownloadAction.Size = new System.Drawing.Size(0, 16);
            this.lblCooldownListDownloadAction.TabIndex = 10;
            // 
            // panelReloadLocalCooldownList
            // 
            this.panelReloadLocalCooldownList.Controls.Add(this.btnReloadCooldownListLocalCopy);
            this.panelReloadLocalCooldownList.Controls.Add(this.lblCooldownListLocalCopyAction);
            this.panelReloadLocalCooldownList.Location = new System.Drawing.Point(87, 64);
            this.panelReloadLocalCooldownList.Margin = new System.Windows.Forms.Padding(2);
            this.panelReloadLocalCooldownList.Name = "panelReloadLocalCooldownList";
            this.panelReloadLocalCooldownList.Size = new System.Drawing.Size(241, 31);
            this.panelReloadLocalCooldownList.TabIndex = 18;
            // 
            // btnReloadCooldownListLocalCopy
            // 
            this.btnReloadCooldownListLocalCopy.Location = new System.Drawing.Point(4, 4);
            this.btnReloadCooldownListLocalCopy.Name = "btnReloadCooldownListLocalCopy";
            this.btnReloadCooldownListLocalCopy.Size = new System.Drawing.Size(111, 23);
            this.btnReloadCooldownListLocalCopy.TabIndex = 8;
            this.btnReloadCooldownListLocalCopy.Text = "Reload Local Copy";
            this.btnReloadCooldownListLocalCopy.UseVisualStyleBackColor = true;
            // 
            // lblCooldownListLocalCopyAction
            // 
            this.lblCooldownListLocalCopyAction.AutoSize = true;
            this.lblCooldownListLocalCopyAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            this.lblCooldownListLocalCopyAction.ForeColor = System.Drawing.Color.Lime;
            this.lblCooldownListLocalCopyAction.Location = new System.Drawing.Point(162, 7);
            this.lblCooldownListLocalCopyAction.Name = "lblCooldownListLocalCopyAction";
            this.lblCooldownListLocalCopyAction.Size = new System.Drawing.Size(0, 16);
            this.lblCooldownListLocalCopyAction.TabIndex = 11;
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.Location = new System.Drawing.Point(9, 17);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(187, 13);
            this.Label4.TabIndex = 17;
            this.Label4.Text = "URL to RAW PasteBin Cooldown List:";
            // 
            // btnCooldownListDefaultURL
            // 
            this.btnCooldownListDefaultURL.Location = new System.Drawing.Point(9, 68);
            this.btnCooldownListDefaultURL.Name = "btnCooldownListDefaultURL";
            this.btnCooldownListDefaultURL.Size = new System.Drawing.Size(75, 23);
            this.btnCooldownListDefaultURL.TabIndex = 16;
            this.btnCooldownListDefaultURL.Text = "Default URL";
            this.btnCooldownListDefaultURL.UseVisualStyleBackColor = true;
            // 
            // txtboxCooldownListURL
            // 
            this.txtboxCooldownListURL.Location = new System.Drawing.Point(9, 33);
            this.txtboxCooldownListURL.Name = "txtboxCooldownListURL";
            this.txtboxCooldownListURL.Size = new System.Drawing.Size(238, 20);
            this.txtboxCooldownListURL.TabIndex = 15;
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.Controls.Add(this.GroupBox5);
            this.tabPageSettings.Controls.Add(this.GroupBox4);
            this.tabPageSettings.Controls.Add(this.GroupBox2);
            this.tabPageSettings.Location = new System.Drawing.Point(4, 22);
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSettings.Size = new System.Drawing.Size(468, 437);
            this.tabPageSettings.TabIndex = 1;
            this.tabPageSettings.Text = "Settings";
            this.tabPageSettings.UseVisualStyleBackColor = true;
            // 
            // GroupBox5
            // 
            this.GroupBox5.Controls.Add(this.btnTestWarningSound);
            this.GroupBox5.Controls.Add(this.cbPlayWarningSound);
            this.GroupBox5.Location = new System.Drawing.Point(6, 331);
            this.GroupBox5.Name = "GroupBox5";
            this.GroupBox5.Size = new System.Drawing.Size(448, 100);
            this.GroupBox5.TabIndex = 2;
            this.GroupBox5.TabStop = false;
            this.GroupBox5.Text = "Sound Settings";
            // 
            // btnTestWarningSound
            // 
            this.btnTestWarningSound.Location = new System.Drawing.Point(274, 27);
            this.btnTestWarningSound.Name = "btnTestWarningSound";
            this.btnTestWarningSound.Size = new System.Drawing.Size(75, 23);
            this.btnTestWarningSound.TabIndex = 1;
            this.btnTestWarningSound.Text = "Test Sound";
            this.btnTestWarningSound.UseVisualStyleBackColor = true;
            // 
            // cbPlayWarningSound
            // 
            this.cbPlayWarningSound.AutoSize = true;
            this.cbPlayWarningSound.Location = new System.Drawing.Point(11, 31);
            this.cbPlayWarningSound.Name = "cbPlayWarningSound";
            this.cbPlayWarningSound.Size = new System.Drawing.Size(267, 17);
            this.cbPlayWarningSound.TabIndex = 0;
            this.cbPlayWarningSound.Text = "Play warning sound when a timer is about to expire.";
            this.cbPlayWarningSound.UseVisualStyleBackColor = true;
            // 
            // GroupBox4
            // 
            this.GroupBox4.Controls.Add(this.cbTransBackground);
            this.GroupBox4.Controls.Add(this.Label6);
            this.GroupBox4.Controls.Add(this.txtboxDisplayFormY);
            this.GroupBox4.Controls.Add(this.txtboxDisplayFormX);
            this.GroupBox4.Controls.Add(this.btnChooseBGColour);
            this.GroupBox4.Controls.Add(this.lblDisplayBGColour);
            this.GroupBox4.Controls.Add(this.lblTransparencyDisplay);
            this.GroupBox4.Controls.Add(this.trackbarTransparency);
            this.GroupBox4.Controls.Add(this.Label5);
            this.GroupBox4.Controls.Add(this.Label3);
            this.GroupBox4.Controls.Add(this.Label2);
            this.GroupBox4.Location = new System.Drawing.Point(6, 113);
            this.GroupBox4.Name = "GroupBox4";
            this.GroupBox4.Size = new System.Drawing.Size(448, 204);
            this.GroupBox4.TabIndex = 1;
            this.GroupBox4.TabStop = false;
            this.GroupBox4.Text = "Display Settings";
            // 
            // cbTransBackground
            // 
            this.cbTransBackground.AutoSize = true;
            this.cbTransBackground.Checked = true;
            this.cbTransBackground.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTransBackground.Enabled = false;
            this.cbTransBackground.Location = new System.Drawing.Point(10, 58);
            this.cbTransBackground.Name = "cbTransBackground";
            this.cbTransBackground.Size = new System.Drawing.Size(144, 17);
            this.cbTransBackground.TabIndex = 10;
            this.cbTransBackground.Text = "Transparent Background";
            this.cbTransBackground.UseVisualStyleBackColor = true;
            // 
            // Label6
            // 
            this.Label6.AutoSize = true;
            this.Label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            this.Label6.Location = new System.Drawing.Point(126, 146);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(14, 20);
            this.Label6.TabIndex = 9;
            this.Label6.Text = ",";
            // 
            // txtboxDisplayFormY
            // 
            this.txtboxDisplayFormY.Location = new System.Drawing.Point(142, 144);
            this.txtboxDisplayFormY.Name = "txtboxDisplayFormY";
            this.txtboxDisplayFormY.Size = new System.Drawing.Size(40, 20);
            this.txtboxDisplayFormY.TabIndex = 8;
            // 
            // txtboxDisplayFormX
            // 
            this.txtboxDisplayFormX.Location = new System.Drawing.Point(85, 144);
            this.txtboxDisplayFormX.Name = "txtboxDisplayFormX";
            this.txtboxDisplayFormX.Size = new System.Drawing.Size(40, 20);
            this.txtboxDisplayFormX.TabIndex = 7;
            // 
            // btnChooseBGColour
            // 
            this.btnChooseBGColour.Location = new System.Drawing.Point(237, 26);
            this.btnChooseBGColour.Name = "btnChooseBGColour";
            this.btnChooseBGColour.Size = new System.Drawing.Size(75, 23);
            this.btnChooseBGColour.TabIndex = 6;
            this.btnChooseBGColour.Text = "Choose...";
            this.btnChooseBGColour.UseVisualStyleBackColor = true;
            // 
            // lblDisplayBGColour
            // 
            this.lblDisplayBGColour.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDisplayBGColour.Location = new System.Drawing.Point(130, 27);
            this.lblDisplayBGColour.Name = "lblDisplayBGColour";
            this.lblDisplayBGColour.Size = new System.Drawing.Size(100, 23);
            this.lblDisplayBGColour.TabIndex = 5;
            // 
            // lblTransparencyDisplay
            // 
            this.lblTransparencyDisplay.AutoSize = true;
            this.lblTransparencyDisplay.Location = new System.Drawing.Point(82, 98);
            this.lblTransparencyDisplay.Name = "lblTransparencyDisplay";
            this.lblTransparencyDisplay.Size = new System.Drawing.Size(27, 13);
            this.lblTransparencyDisplay.TabIndex = 4;
            this.lblTransparencyDisplay.Text = "85%";
            this.lblTransparencyDisplay.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // trackbarTransparency
            // 
            this.trackbarTransparency.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.trackbarTransparency.Location = new System.Drawing.Point(126, 93);
            this.trackbarTransparency.Maximum = 100;
            this.trackbarTransparency.Name = "trackbarTransparency";
            this.trackbarTransparency.Size = new System.Drawing.Size(104, 45);
            this.trackbarTransparency.TabIndex = 3;
            this.trackbarTransparency.Value = 85;
            // 
            // Label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.Location = new System.Drawing.Point(8, 144);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(74, 13);
            this.Label5.TabIndex = 2;
            this.Label5.Text = "X, Y Location:";
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.Location = new System.Drawing.Point(7, 98);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(75, 13);
            this.Label3.TabIndex = 1;
            this.Label3.Text = "Transparency:";
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(6, 31);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(101, 13);
            this.Label2.TabIndex = 0;
            this.Label2.Text = "Background Colour:";
            // 
            // GroupBox2
            // 
            this.GroupBox2.Controls.Add(this.panelNotesLocationSave);
            this.GroupBox2.Controls.Add(this.lblMyNotesAction);
            this.GroupBox2.Controls.Add(this.btnLocateNotesDefaultLocation);
            this.GroupBox2.Controls.Add(this.btnBrowse);
            this.GroupBox2.Controls.Add(this.txtboxNotesLocation);
            this.GroupBox2.Location = new System.Drawing.Point(6, 15);
            this.GroupBox2.Name = "GroupBox2";
            this.GroupBox2.Size = new System.Drawing.Size(448, 83);
            this.GroupBox2.TabIndex = 0;
            this.GroupBox2.TabStop = false;
            this.GroupBox2.Text = "MyNotes Location";
            // 
            // panelNotesLocationSave
            // 
            this.panelNotesLocationSave.Controls.Add(this.lblNotesLocationSavedAction);
            this.panelNotesLocationSave.Controls.Add(this.btnSaveNotesLocation);
            this.panelNotesLocationSave.Location = new System.Drawing.Point(274, 42);
            this.panelNotesLocationSave.Name = "panelNotesLocationSave";
            this.panelNotesLocationSave.Size = new System.Drawing.Size(166, 31);
            this.panelNotesLocationSave.TabIndex = 5;
            // 
            // lblNotesLocationSavedAction
            // 
            this.lblNotesLocationSavedAction.AutoSize = true;
            this.lblNotesLocationSavedAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            this.lblNotesLocationSavedAction.ForeColor = System.Drawing.Color.Lime;
            this.lblNotesLocationSavedAction.Location = new System.Drawing.Point(17, 7);
            this.lblNotesLocationSavedAction.Name = "lblNotesLocationSavedAction";
            this.lblNotesLocationSavedAction.Size = new System.Drawing.Size(0, 16);
            this.lblNotesLocationSavedAction.TabIndex = 5;
            // 
            // btnSaveNotesLocation
            // 
            this.btnSaveNotesLocation.Location = new System.Drawing.Point(88, 4);
            this.btnSaveNotesLocation.Name = "btnSaveNotesLocation";
            this.btnSaveNotesLocation.Size = new System.Drawing.Size(75, 23);
            this.btnSaveNotesLocation.TabIndex = 4;
            this.btnSaveNotesLocation.Text = "Save";
            this.btnSaveNotesLocation.UseVisualStyleBackColor = true;
            // 
            // lblMyNotesAction
            // 
            this.lblMyNotesAction.AutoSize = true;
            this.lblMyNotesAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            this.lblMyNotesAction.ForeColor = System.Drawing.Color.Lime;
            this.lblMyNotesAction.Location = new System.Drawing.Point(359, 53);
            this.lblMyNotesAction.Name = "lblMyNotesAction";
            this.lblMyNotesAction.Size = new System.Drawing.Size(0, 20);
            this.lblMyNotesAction.TabIndex = 3;
            // 
            // btnLocateNotesDefaultLocation
            // 
            this.btnLocateNotesDefaultLocation.Location = new System.Drawing.Point(7, 48);
            this.btnLocateNotesDefaultLocation.Name = "btnLocateNotesDefaultLocation";
            this.btnLocateNotesDefaultLocation.Size = new System.Drawing.Size(237, 23);
            this.btnLocateNotesDefaultLocation.TabIndex = 2;
            this.btnLocateNotesDefaultLocation.Text = "Locate MyNotes at Riot\'s Default Location";
            this.btnLocateNotesDefaultLocation.UseVisualStyleBackColor = true;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(362, 18);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            // 
            // txtboxNotesLocation
            // 
            this.txtboxNotesLocation.Location = new System.Drawing.Point(7, 20);
            this.txtboxNotesLocation.Name = "txtboxNotesLocation";
            this.txtboxNotesLocation.Size = new System.Drawing.Size(348, 20);
            this.txtboxNotesLocation.TabIndex = 0;
            // 
            // btnStartAssistant
            // 
            this.btnStartAssistant.BackColor = System.Drawing.Color.Lime;
            this.btnStartAssistant.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStartAssistant.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            this.btnStartAssistant.Location = new System.Drawing.Point(12, 478);
            this.btnStartAssistant.Name = "btnStartAssistant";
            this.btnStartAssistant.Size = new System.Drawing.Size(472, 43);
            this.btnStartAssistant.TabIndex = 2;
            this.btnStartAssistant.Text = "Start Assistant";
            this.btnStartAssistant.UseVisualStyleBackColor = false;
            // 
            // cbAutoStart
            // 
            this.cbAutoStart.AutoSize = true;
            this.cbAutoStart.Location = new System.Drawing.Point(164, 527);
            this.cbAutoStart.Name = "cbAutoStart";
            this.cbAutoStart.Size = new System.Drawing.Size(163, 17);
            this.cbAutoStart.TabIndex = 3;
            this.cbAutoStart.Text = "Auto Start with these settings";
            this.cbAutoStart.UseVisualStyleBackColor = true;
            // 
            // btnStopAssistant
            // 
            this.btnStopAssistant.BackColor = System.Drawing.Color.Red;
            this.btnStopAssistant.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStopAssistant.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(0));
            this.btnStopAssistant.Location = new System.Drawing.Point(12, 478);
            this.btnStopAssistant.Name = "btnStopAssistant";
            this.btnStopAssistant.Size = new System.Drawing.Size(472, 43);
            this.btnStopAssistant.TabIndex = 4;
            this.btnStopAssistant.Text = "Stop Assistant";
            this.btnStopAssistant.UseVisualStyleBackColor = false;
            // 
            // timerChampionListDownloadAction
            // 
            this.timerChampionListDownloadAction.Interval = 2500;
            // 
            // timerChampionListLocalCopyDownloadAction
            // 
            this.timerChampionListLocalCopyDownloadAction.Interval = 2500;
            // 
            // timerNotesLocationSavedAction
            // 
            this.timerNotesLocationSavedAction.Interval = 2500;
            // 
            // timerActivateStartButton
            // 
            this.timerActivateStartButton.Interval = 250;
            // 
            // timerCooldownListDownloadAction
            // 
            this.timerCooldownListDownloadAction.Interval = 2500;
            // 
            // startupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 549);
            this.Controls.Add(this.btnStopAssistant);
            this.Controls.Add(this.cbAutoStart);
            this.Controls.Add(this.btnStartAssistant);
            this.Controls.Add(this.tabControl);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(516, 588);
            this.MinimumSize = new System.Drawing.Size(516, 588);
            this.Name = "startupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Seltania\'s LoL Cooldown Assistant";
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            this.panelDownloadChampionList.ResumeLayout(false);
            this.panelDownloadChampionList.PerformLayout();
            this.panelReloadLocalCopy.ResumeLayout(false);
            this.panelReloadLocalCopy.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabPageChampions.ResumeLayout(false);
            this.tabPageCooldowns.ResumeLayout(false);
            this.GroupBox3.ResumeLayout(false);
            this.GroupBox3.PerformLayout();
            this.panelCooldownListDownload.ResumeLayout(false);
            this.panelCooldownListDownload.PerformLayout();
            this.panelReloadLocalCooldownList.ResumeLayout(false);
            this.panelReloadLocalCooldownList.PerformLayout();
            this.tabPageSettings.ResumeLayout(false);
            this.GroupBox5.ResumeLayout(false);
            this.GroupBox5.PerformLayout();
            this.GroupBox4.ResumeLayout(false);
            this.GroupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.trackbarTransparency).EndInit();
            this.GroupBox2.ResumeLayout(false);
            this.GroupBox2.PerformLayout();
            this.panelNotesLocationSave.ResumeLayout(false);
            this.panelNotesLocationSave.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        public startupForm()
        {
            Load += new EventHandler(startupForm_Load);
            VersionURL = "https://updates.example/cooldown-assistant/version.txt";
            exeURL = "https://updates.example/cooldown-assistant/Assistant.exe";
            updaterURL = "https://updates.example/cooldown-assistant/update.exe";
            AppOutOfDate = false;
            championListFileName = "champion_list.txt";
            cooldownListFileName = "cooldown_list.txt";
            defaultNotesLocation = @"C:\Riot Games\League of Legends\MyNotes.txt";
            laneList = new string[] { "top", "middle", "jungle", "bottom", "adc" };
            championListVerificationKey = "3yGatRWC";
            cooldownListVerificationKey = "NbBJMUY4";
            DebugMode = true;

            // This call is required by the designer.
            InitializeComponent();
        }

        private string VersionURL;
        private string exeURL;
        private string updaterURL;
        private bool AppOutOfDate;
        private string championListFileName;
        private string cooldownListFileName;
        private string defaultNotesLocation;
        public string[] champions;
        public string[] laneList;
        private string championListVerificationKey;
        private string cooldownListVerificationKey;
        private bool DebugMode;
        public struct sCooldown
        {
            public string name;
            public int cooldownMaxTime;
            public string colour;
        }

        public sCooldown[] cooldownList;

        private System.Windows.Forms.GroupBox _GroupBox1;

        internal virtual System.Windows.Forms.GroupBox GroupBox1
        {
            get
            {
                return _GroupBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox1 = value;
            }
        }

        private System.Windows.Forms.Label _Label1;

        internal virtual System.Windows.Forms.Label Label1
        {
            get
            {
                return _Label1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        private System.Windows.Forms.Button _btnDefaultChampionListURL;

        internal virtual System.Windows.Forms.Button btnDefaultChampionListURL
        {
            get
            {
                return _btnDefaultChampionListURL;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(btnDefaultChampionListURL_Click);
                if (_btnDefaultChampionListURL != null)
                {
                    _btnDefaultChampionListURL.Click -= var;
                }

                _btnDefaultChampionListURL = value;
                if (_btnDefaultChampionListURL != null)
                {
                    _btnDefaultChampionListURL.Click += var;
                }
            }
        }

        private System.Windows.Forms.TextBox _txtboxChampionListURL;

        internal virtual System.Windows.Forms.TextBox txtboxChampionListURL
        {
            get
            {
                return _txtboxChampionListURL;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(txtboxChampionListURL_TextChanged);
                if (_txtboxChampionListURL != null)
                {
                    _txtboxChampionListURL.TextChanged -= var;
                }

                _txtboxChampionListURL = value;
                if (_txtboxChampionListURL != null)
                {
                    _txtboxChampionListURL.TextChanged += var;
                }
            }
        }

        private System.Windows.Forms.Button _btnForceChampionListDownload;

        internal virtual System.Windows.Forms.Button btnForceChampionListDownload
        {
            get
            {
                return _btnForceChampionListDownload;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(btnForceChampionListDownload_Click);
                if (_btnForceChampionListDownload != null)
                {
                    _btnForceChampionListDownload.Click -= var;
                }

                _btnForceChampionListDownload = value;
                if (_btnForceChampionListDownload != null)
                {
                    _btnForceChampionListDownload.Click += var;
                }
            }
        }

        private System.Windows.Forms.TabControl _tabControl;

        internal virtual System.Windows.Forms.TabControl tabControl
        {
            get
            {
                return _tabControl;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _tabControl = value;
            }
        }

        private System.Windows.Forms.TabPage _tabPageChampions;

        internal virtual System.Windows.Forms.TabPage tabPageChampions
        {
            get
            {
                return _tabPageChampions;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _tabPageChampions = value;
            }
        }

        private System.Windows.Forms.TabPage _tabPageSettings;

        internal virtual System.Windows.Forms.TabPage tabPageSettings
        {
            get
            {
                return _tabPageSettings;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _tabPageSettings = value;
            }
        }

        private System.Windows.Forms.Label _lblChampionsLoadedInfo;

        internal virtual System.Windows.Forms.Label lblChampionsLoadedInfo
        {
            get
            {
                return _lblChampionsLoadedInfo;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblChampionsLoadedInfo = value;
            }
        }

        private System.Windows.Forms.Button _btnStartAssistant;

        internal virtual System.Windows.Forms.Button btnStartAssistant
        {
            get
            {
                return _btnStartAssistant;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(btnStartAssistant_Click);
                if (_btnStartAssistant != null)
                {
                    _btnStartAssistant.Click -= var;
                }

                _btnStartAssistant = value;
                if (_btnStartAssistant != null)
                {
                    _btnStartAssistant.Click += var;
                }
            }
        }

        private System.Windows.Forms.CheckBox _cbAutoStart;

        internal virtual System.Windows.Forms.CheckBox cbAutoStart
        {
            get
            {
                return _cbAutoStart;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(cbAutoStart_CheckedChanged);
                if (_cbAutoStart != null)
                {
                    _cbAutoStart.CheckedChanged -= var;
                }

                _cbAutoStart = value;
                if (_cbAutoStart != null)
                {
                    _cbAutoStart.CheckedChanged += var;
                }
            }
        }

        private System.Windows.Forms.Button _btnStopAssistant;

        internal virtual System.Windows.Forms.Button btnStopAssistant
        {
            get
            {
                return _btnStopAssistant;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(btnStopAssistant_Click);
                if (_btnStopAssistant != null)
                {
                    _btnStopAssistant.Click -= var;
                }

                _btnStopAssistant = value;
                if (_btnStopAssistant != null)
                {
                    _btnStopAssistant.Click += var;
                }
            }
        }

        private System.Windows.Forms.Button _btnReloadChampionListLocalCopy;

        internal virtual System.Windows.Forms.Button btnReloadChampionListLocalCopy
        {
            get
            {
                return _btnReloadChampionListLocalCopy;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(btnReloadChampionListLocalCopy_Click);
                if (_btnReloadChampionListLocalCopy != null)
                {
                    _btnReloadChampionListLocalCopy.Click -= var;
                }

                _btnReloadChampionListLocalCopy = value;
                if (_btnReloadChampionListLocalCopy != null)
                {
                    _btnReloadChampionListLocalCopy.Click += var;
                }
            }
        }

        private System.Windows.Forms.ListBox _lbChampions;

        internal virtual System.Windows.Forms.ListBox lbChampions
        {
            get
            {
                return _lbChampions;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lbChampions = value;
            }
        }

        private System.Windows.Forms.GroupBox _GroupBox2;

        internal virtual System.Windows.Forms.GroupBox GroupBox2
        {
            get
            {
                return _GroupBox2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox2 = value;
            }
        }

        private System.Windows.Forms.Button _btnBrowse;

        internal virtual System.Windows.Forms.Button btnBrowse
        {
            get
            {
                return _btnBrowse;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(btnBrowse_Click);
                if (_btnBrowse != null)
                {
                    _btnBrowse.Click -= var;
                }

                _btnBrowse = value;
                if (_btnBrowse != null)
                {
                    _btnBrowse.Click += var;
                }
            }
        }

        private System.Windows.Forms.TextBox _txtboxNotesLocation;

        internal virtual System.Windows.Forms.TextBox txtboxNotesLocation
        {
            get
            {
                return _txtboxNotesLocation;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtboxNotesLocation = value;
            }
        }

        private System.Windows.Forms.Label _lblChampionListLocalCopyAction;

        internal virtual System.Windows.Forms.Label lblChampionListLocalCopyAction
        {
            get
            {
                return _lblChampionListLocalCopyAction;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblChampionListLocalCopyAction = value;
            }
        }

        private System.Windows.Forms.Label _lblChampionListDownloadAction;

        internal virtual System.Windows.Forms.Label lblChampionListDownloadAction
        {
            get
            {
                return _lblChampionListDownloadAction;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblChampionListDownloadAction = value;
            }
        }

        private System.Windows.Forms.Timer _timerChampionListDownloadAction;

        internal virtual System.Windows.Forms.Timer timerChampionListDownloadAction
        {
            get
            {
                return _timerChampionListDownloadAction;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(timerChampionListDownloadAction_Tick);
                if (_timerChampionListDownloadAction != null)
                {
                    _timerChampionListDownloadAction.Tick -= var;
                }

                _timerChampionListDownloadAction = value;
                if (_timerChampionListDownloadAction != null)
                {
                    _timerChampionListDownloadAction.Tick += var;
                }
            }
        }

        private System.Windows.Forms.Timer _timerChampionListLocalCopyDownloadAction;

        internal virtual System.Windows.Forms.Timer timerChampionListLocalCopyDownloadAction
        {
            get
            {
                return _timerChampionListLocalCopyDownloadAction;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(timerChampionListLocalCopyDownloadAction_Tick);
                if (_timerChampionListLocalCopyDownloadAction != null)
                {
                    _timerChampionListLocalCopyDownloadAction.Tick -= var;
                }

                _timerChampionListLocalCopyDownloadAction = value;
                if (_timerChampionListLocalCopyDownloadAction != null)
                {
                    _timerChampionListLocalCopyDownloadAction.Tick += var;
                }
            }
        }

        private System.Windows.Forms.Button _btnLocateNotesDefaultLocation;

        internal virtual System.Windows.Forms.Button btnLocateNotesDefaultLocation
        {
            get
            {
                return _btnLocateNotesDefaultLocation;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(btnLocateNotesDefaultLocation_Click);
                if (_btnLocateNotesDefaultLocation != null)
                {
                    _btnLocateNotesDefaultLocation.Click -= var;
                }

                _btnLocateNotesDefaultLocation = value;
                if (_btnLocateNotesDefaultLocation != null)
                {
                    _btnLocateNotesDefaultLocation.Click += var;
                }
            }
        }

        private System.Windows.Forms.Label _lblMyNotesAction;

        internal virtual System.Windows.Forms.Label lblMyNotesAction
        {
            get
            {
                return _lblMyNotesAction;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblMyNotesAction = value;
            }
        }

        private System.Windows.Forms.Panel _panelReloadLocalCopy;

        internal virtual System.Windows.Forms.Panel panelReloadLocalCopy
        {
            get
            {
                return _panelReloadLocalCopy;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _panelReloadLocalCopy = value;
            }
        }

        private System.Windows.Forms.Panel _panelDownloadChampionList;

        internal virtual System.Windows.Forms.Panel panelDownloadChampionList
        {
            get
            {
                return _panelDownloadChampionList;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _panelDownloadChampionList = value;
            }
        }

        private System.Windows.Forms.Button _btnSaveNotesLocation;

        internal virtual System.Windows.Forms.Button btnSaveNotesLocation
        {
            get
            {
                return _btnSaveNotesLocation;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(btnSaveNotesLocation_Click);
                if (_btnSaveNotesLocation != null)
                {
                    _btnSaveNotesLocation.Click -= var;
                }

                _btnSaveNotesLocation = value;
                if (_btnSaveNotesLocation != null)
                {
                    _btnSaveNotesLocation.Click += var;
                }
            }
        }

        private System.Windows.Forms.Panel _panelNotesLocationSave;

        internal virtual System.Windows.Forms.Panel panelNotesLocationSave
        {
            get
            {
                return _panelNotesLocationSave;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _panelNotesLocationSave = value;
            }
        }

        private System.Windows.Forms.Label _lblNotesLocationSavedAction;

        internal virtual System.Windows.Forms.Label lblNotesLocationSavedAction
        {
            get
            {
                return _lblNotesLocationSavedAction;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblNotesLocationSavedAction = value;
            }
        }

        private System.Windows.Forms.Timer _timerNotesLocationSavedAction;

        internal virtual System.Windows.Forms.Timer timerNotesLocationSavedAction
        {
            get
            {
                return _timerNotesLocationSavedAction;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(timerNotesLocationSavedAction_Tick);
                if (_timerNotesLocationSavedAction != null)
                {
                    _timerNotesLocationSavedAction.Tick -= var;
                }

                _timerNotesLocationSavedAction = value;
                if (_timerNotesLocationSavedAction != null)
                {
                    _timerNotesLocationSavedAction.Tick += var;
                }
            }
        }

        private System.Windows.Forms.Timer _timerActivateStartButton;

        internal virtual System.Windows.Forms.Timer timerActivateStartButton
        {
            get
            {
                return _timerActivateStartButton;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _timerActivateStartButton = value;
            }
        }

        private System.Windows.Forms.TabPage _tabPageCooldowns;

        internal virtual System.Windows.Forms.TabPage tabPageCooldowns
        {
            get
            {
                return _tabPageCooldowns;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _tabPageCooldowns = value;
            }
        }

        private System.Windows.Forms.GroupBox _GroupBox3;

        internal virtual System.Windows.Forms.GroupBox GroupBox3
        {
            get
            {
                return _GroupBox3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox3 = value;
            }
        }

        private System.Windows.Forms.Panel _panelCooldownListDownload;

        internal virtual System.Windows.Forms.Panel panelCooldownListDownload
        {
            get
            {
                return _panelCooldownListDownload;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _panelCooldownListDownload = value;
            }
        }

        private System.Windows.Forms.Button _btnForceCooldownListDownload;

        internal virtual System.Windows.Forms.Button btnForceCooldownListDownload
        {
            get
            {
                return _btnForceCooldownListDownload;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(btnForceCooldownListDownload_Click);
                if (_btnForceCooldownListDownload != null)
                {
                    _btnForceCooldownListDownload.Click -= var;
                }

                _btnForceCooldownListDownload = value;
                if (_btnForceCooldownListDownload != null)
                {
                    _btnForceCooldownListDownload.Click += var;
                }
            }
        }

        private System.Windows.Forms.Label _lblCooldownListDownloadAction;

        internal virtual System.Windows.Forms.Label lblCooldownListDownloadAction
        {
            get
            {
                return _lblCooldownListDownloadAction;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblCooldownListDownloadAction = value;
            }
        }

        private System.Windows.Forms.Panel _panelReloadLocalCooldownList;

        internal virtual System.Windows.Forms.Panel panelReloadLocalCooldownList
        {
            get
            {
                return _panelReloadLocalCooldownList;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _panelReloadLocalCooldownList = value;
            }
        }

        private System.Windows.Forms.Button _btnReloadCooldownListLocalCopy;

        internal virtual System.Windows.Forms.Button btnReloadCooldownListLocalCopy
        {
            get
            {
                return _btnReloadCooldownListLocalCopy;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(btnReloadCooldownListLocalCopy_Click);
                if (_btnReloadCooldownListLocalCopy != null)
                {
                    _btnReloadCooldownListLocalCopy.Click -= var;
                }

                _btnReloadCooldownListLocalCopy = value;
                if (_btnReloadCooldownListLocalCopy != null)
                {
                    _btnReloadCooldownListLocalCopy.Click += var;
                }
            }
        }

        private System.Windows.Forms.Label _lblCooldownListLocalCopyAction;

        internal virtual System.Windows.Forms.Label lblCooldownListLocalCopyAction
        {
            get
            {
                return _lblCooldownListLocalCopyAction;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblCooldownListLocalCopyAction = value;
            }
        }

        private System.Windows.Forms.Label _Label4;

        internal virtual System.Windows.Forms.Label Label4
        {
            get
            {
                return _Label4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label4 = value;
            }
        }

        private System.Windows.Forms.Button _btnCooldownListDefaultURL;

        internal virtual System.Windows.Forms.Button btnCooldownListDefaultURL
        {
            get
            {
                return _btnCooldownListDefaultURL;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(btnCooldownListDefaultURL_Click);
                if (_btnCooldownListDefaultURL != null)
                {
                    _btnCooldownListDefaultURL.Click -= var;
                }

                _btnCooldownListDefaultURL = value;
                if (_btnCooldownListDefaultURL != null)
                {
                    _btnCooldownListDefaultURL.Click += var;
                }
            }
        }

        private System.Windows.Forms.TextBox _txtboxCooldownListURL;

        internal virtual System.Windows.Forms.TextBox txtboxCooldownListURL
        {
            get
            {
                return _txtboxCooldownListURL;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(txtboxCooldownListURL_TextChanged);
                if (_txtboxCooldownListURL != null)
                {
                    _txtboxCooldownListURL.TextChanged -= var;
                }

                _txtboxCooldownListURL = value;
                if (_txtboxCooldownListURL != null)
                {
                    _txtboxCooldownListURL.TextChanged += var;
                }
            }
        }

        private System.Windows.Forms.Timer _timerCooldownListDownloadAction;

        internal virtual System.Windows.Forms.Timer timerCooldownListDownloadAction
        {
            get
            {
                return _timerCooldownListDownloadAction;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(timerCooldownListDownloadAction_Tick);
                if (_timerCooldownListDownloadAction != null)
                {
                    _timerCooldownListDownloadAction.Tick -= var;
                }

                _timerCooldownListDownloadAction = value;
                if (_timerCooldownListDownloadAction != null)
                {
                    _timerCooldownListDownloadAction.Tick += var;
                }
            }
        }

        private System.Windows.Forms.Label _lblCooldownsLoadedInfo;

        internal virtual System.Windows.Forms.Label lblCooldownsLoadedInfo
        {
            get
            {
                return _lblCooldownsLoadedInfo;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblCooldownsLoadedInfo = value;
            }
        }

        private System.Windows.Forms.GroupBox _GroupBox4;

        internal virtual System.Windows.Forms.GroupBox GroupBox4
        {
            get
            {
                return _GroupBox4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox4 = value;
            }
        }

        private System.Windows.Forms.Label _Label5;

        internal virtual System.Windows.Forms.Label Label5
        {
            get
            {
                return _Label5;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label5 = value;
            }
        }

        private System.Windows.Forms.Label _Label3;

        internal virtual System.Windows.Forms.Label Label3
        {
            get
            {
                return _Label3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label3 = value;
            }
        }

        private System.Windows.Forms.Label _Label2;

        internal virtual System.Windows.Forms.Label Label2
        {
            get
            {
                return _Label2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        private System.Windows.Forms.TrackBar _trackbarTransparency;

        internal virtual System.Windows.Forms.TrackBar trackbarTransparency
        {
            get
            {
                return _trackbarTransparency;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(trackbarTransparency_Scroll);
                if (_trackbarTransparency != null)
                {
                    _trackbarTransparency.Scroll -= var;
                }

                _trackbarTransparency = value;
                if (_trackbarTransparency != null)
                {
                    _trackbarTransparency.Scroll += var;
                }
            }
        }

        private System.Windows.Forms.Label _lblTransparencyDisplay;

        internal virtual System.Windows.Forms.Label lblTransparencyDisplay
        {
            get
            {
                return _lblTransparencyDisplay;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblTransparencyDisplay = value;
            }
        }

        private System.Windows.Forms.Label _lblDisplayBGColour;

        internal virtual System.Windows.Forms.Label lblDisplayBGColour
        {
            get
            {
                return _lblDisplayBGColour;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblDisplayBGColour = value;
            }
        }

        private System.Windows.Forms.Button _btnChooseBGColour;

        internal virtual System.Windows.Forms.Button btnChooseBGColour
        {
            get
            {
                return _btnChooseBGColour;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(btnChooseBGColour_Click);
                if (_btnChooseBGColour != null)
                {
                    _btnChooseBGColour.Click -= var;
                }

                _btnChooseBGColour = value;
                if (_btnChooseBGColour != null)
                {
                    _btnChooseBGColour.Click += var;
                }
            }
        }

        private System.Windows.Forms.Label _Label6;

        internal virtual System.Windows.Forms.Label Label6
        {
            get
            {
                return _Label6;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label6 = value;
            }
        }

        private System.Windows.Forms.TextBox _txtboxDisplayFormY;

        internal virtual System.Windows.Forms.TextBox txtboxDisplayFormY
        {
            get
            {
                return _txtboxDisplayFormY;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(txtboxDisplayFormY_TextChanged);
                if (_txtboxDisplayFormY != null)
                {
                    _txtboxDisplayFormY.TextChanged -= var;
                }

                _txtboxDisplayFormY = value;
                if (_txtboxDisplayFormY != null)
                {
                    _txtboxDisplayFormY.TextChanged += var;
                }
            }
        }

        private System.Windows.Forms.TextBox _txtboxDisplayFormX;

        internal virtual System.Windows.Forms.TextBox txtboxDisplayFormX
        {
            get
            {
                return _txtboxDisplayFormX;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(txtboxDisplayFormX_TextChanged);
                if (_txtboxDisplayFormX != null)
                {
                    _txtboxDisplayFormX.TextChanged -= var;
                }

                _txtboxDisplayFormX = value;
                if (_txtboxDisplayFormX != null)
                {
                    _txtboxDisplayFormX.TextChanged += var;
                }
            }
        }

        private System.Windows.Forms.CheckBox _cbTransBackground;

        internal virtual System.Windows.Forms.CheckBox cbTransBackground
        {
            get
            {
                return _cbTransBackground;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _cbTransBackground = value;
            }
        }

        private System.Windows.Forms.GroupBox _GroupBox5;

        internal virtual System.Windows.Forms.GroupBox GroupBox5
        {
            get
            {
                return _GroupBox5;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox5 = value;
            }
        }

        private System.Windows.Forms.CheckBox _cbPlayWarningSound;

        internal virtual System.Windows.Forms.CheckBox cbPlayWarningSound
        {
            get
            {
                return _cbPlayWarningSound;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(cbPlayWarningSound_CheckedChanged);
                if (_cbPlayWarningSound != null)
                {
                    _cbPlayWarningSound.CheckedChanged -= var;
                }

                _cbPlayWarningSound = value;
                if (_cbPlayWarningSound != null)
                {
                    _cbPlayWarningSound.CheckedChanged += var;
                }
            }
        }

        private System.Windows.Forms.Button _btnTestWarningSound;

        internal virtual System.Windows.Forms.Button btnTestWarningSound
        {
            get
            {
                return _btnTestWarningSound;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(btnTestWarningSound_Click);
                if (_btnTestWarningSound != null)
                {
                    _btnTestWarningSound.Click -= var;
                }

                _btnTestWarningSound = value;
                if (_btnTestWarningSound != null)
                {
                    _btnTestWarningSound.Click += var;
                }
            }
        }

        private System.Windows.Forms.Timer _Timer1;

        internal virtual System.Windows.Forms.Timer Timer1
        {
            get
            {
                return _Timer1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler var = new EventHandler(Timer1_Tick);
                if (_Timer1 != null)
                {
                    _Timer1.Tick -= var;
                }

                _Timer1 = value;
                if (_Timer1 != null)
                {
                    _Timer1.Tick += var;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        private void VerifyVersion()
        {
            WriteDebug("Current Version: " + MyProject.Application.Info.Version.ToString());
            if (MyProject.Computer.FileSystem.FileExists("tmp_version.txt"))
            {
                MyProject.Computer.FileSystem.DeleteFile("tmp_version.txt");
            }
            try
            {
                MyProject.Computer.Network.DownloadFile(VersionURL, "tmp_version.txt");
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var ex2 = ex;
                Interaction.MsgBox("There was an error while downloading the version file. The app will now close.\r\nError: '" + ex2.Message.ToString() + "'", MsgBoxStyle.Critical, "Error!");
                ProjectData.EndApp();
                ProjectData.ClearProjectError();
            }
            var availableVersionText = System.IO.File.ReadAllLines("tmp_version.txt");
            MyProject.Computer.FileSystem.DeleteFile("tmp_version.txt");
            Version availableVersion = null;
            try
            {
                availableVersion = new Version(availableVersionText[0]);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var ex2 = ex;
                Interaction.MsgBox("Invalid version text file downloaded! Unable to verify this version of the app. The app will now close. Please try again.", MsgBoxStyle.Critical, "Fatal error!");
                ProjectData.EndApp();
                ProjectData.ClearProjectError();
            }
            WriteDebug("Latest version: " + availableVersion.ToString());

            if ((availableVersion.CompareTo(MyProject.Application.Info.Version) > 0))
            {
                AppOutOfDate = true;
                if (MyProject.Computer.FileSystem.FileExists("update.exe"))
                {
                    if (Interaction.MsgBox("Your version of this app is out of date.\r\n" + "Current version: " + MyProject.Application.Info.Version.ToString() + "\r\nLatest version: " + availableVersion.ToString() + "\r\n" + "You must update it to continue. Would you like to update it now?", MsgBoxStyle.YesNo | MsgBoxStyle.Question, "Update Required") == MsgBoxResult.Yes)
                    {
                        Interaction.Shell("update.exe", AppWinStyle.NormalFocus, false, -1);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        private void WriteVersionToFile()
        {
            if (MyProject.Computer.FileSystem.FileExists("version.txt"))
            {
                try
                {
                    MyProject.Computer.FileSystem.DeleteFile("version.txt");
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    var ex2 = ex;
                    WriteDebug("Couldn't delete the old version.txt file because of the following error:\r\n" + "'" + ex2.Message.ToString() + "'");
                    ProjectData.EndApp();
                    ProjectData.ClearProjectError();
                }
            }
            try
            {
                var fs = System.IO.File.Create("version.txt");
                var text = new System.Text.UTF8Encoding(true).GetBytes(MyProject.Application.Info.Version.ToString());
                fs.Write(text, 0, text.Length);
                fs.Close();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var ex2 = ex;
                WriteDebug("Couldn't create a new version.txt file. The following error occured: \r\n" + "'" + ex2.Message.ToString() + "'");
                ProjectData.EndApp();
                ProjectData.ClearProjectError();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        private void DownloadFile(string url, string name)
        {
            if (!((url.Equals("")) | (name.Equals(""))))
            {
                if (!MyProject.Computer.Network.IsAvailable)
                {
                    Interaction.MsgBox("Your network is unavailable! The app will now close.", MsgBoxStyle.Critical, "No network!");
                    ProjectData.EndApp();
                }
                if (MyProject.Computer.FileSystem.FileExists(name))
                {
                    try
                    {
                        MyProject.Computer.FileSystem.DeleteFile(name);
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        var ex2 = ex;
                        Interaction.MsgBox("The app is trying to download and replace the file '" + name + "' but it can't because when it tries to delete the old file the following error occurs: '" + ex2.Message.ToString() + "'\r\n\r\nThe app will now close. Please try relaunching it.", MsgBoxStyle.Critical, "Critical Error!");
                        ProjectData.EndApp();
                        ProjectData.ClearProjectError();
                    }
                }
                try
                {
                    MyProject.Computer.Network.DownloadFile(url, name);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    var ex2 = ex;
                    Interaction.MsgBox("There was an error while downloading a file. The app will now close.\r\nError: '" + ex2.Message.ToString() + "'", MsgBoxStyle.Critical, "Error!");
                    ProjectData.EndApp();
                    ProjectData.ClearProjectError();
                }
            }
        }

        private void startupForm_Load(object sender, EventArgs e)
        {
            if (!MyProject.Computer.FileSystem.FileExists("update.exe"))
            {
                Interaction.MsgBox("You are missing 'update.exe'. Please click OK to download it now!", MsgBoxStyle.Exclamation, "Download required!");
                DownloadFile(updaterURL, "update.exe");
            }

            VerifyVersion();
            WriteVersionToFile();

            Text = "Seltania's LoL Cooldown Assistant v" + MyProject.Application.Info.Version.ToString();
            panelReloadLocalCopy.ForeColor = Color.Black;
            panelReloadLocalCopy.BackColor = Color.Transparent;

            panelDownloadChampionList.ForeColor = Color.Black;
            panelDownloadChampionList.BackColor = Color.Transparent;

            txtboxChampionListURL.Text = MySettingsProperty.Settings.championListURL;
            txtboxNotesLocation.Text = MySettingsProperty.Settings.MyNotesLocation;
            cbAutoStart.Checked = MySettingsProperty.Settings.autoStart;

            txtboxCooldownListURL.Text = MySettingsProperty.Settings.cooldownListURL;

            trackbarTransparency.Value = MySettingsProperty.Settings.displayTransparency;
            lblTransparencyDisplay.Text = Conversions.ToString(MySettingsProperty.Settings.displayTransparency) + "%";
            lblDisplayBGColour.BackColor = MySettingsProperty.Settings.backgroundColour;
            txtboxDisplayFormX.Text = Conversions.ToString(MySettingsProperty.Settings.displayFormX);
            txtboxDisplayFormY.Text = Conversions.ToString(MySettingsProperty.Settings.displayFormY);

            cbPlayWarningSound.Checked = MySettingsProperty.Settings.playWarningSound;

            btnStopAssistant.Visible = false;

            LoadChampions();
            LoadCooldowns();
            if (cbAutoStart.Checked)
            {
                btnStartAssistant.PerformClick();
            }

        }

        private void btnForceChampionListDownload_Click(object sender, EventArgs e)
        {
            btnForceChampionListDownload.Enabled = false;
            try
            {
                DownloadPasteBin(txtboxChampionListURL.Text, ref championListFileName);
            }
            catch (Exception ex)
            {
                Interaction.MsgBox("There was an error while downloading the champion list.\r\nError: '" + ex.Message + "'", MsgBoxStyle.Critical, "Error!");
                btnForceChampionListDownload.Enabled = true;
                return;
            }
            panelDownloadChampionList.BackColor = Color.Green;
            timerChampionListDownloadAction.Enabled = true;
            timerChampionListDownloadAction.Start();
            lblChampionListDownloadAction.Text = "DONE!";
            LoadChampions();
        }

        private void btnDefaultChampionListURL_Click(object sender, EventArgs e)
        {
            txtboxChampionListURL.Text = "https://pastebin.com/raw/3yGatRWC";
        }

        private void DownloadPasteBin(string bin, ref string var)
        {
            if (!(bin.Equals("")))
            {
                MyProject.Computer.Network.DownloadFile(bin, var, "", "", true, 10, true);
            }
        }

        private void btnReloadChampionListLocalCopy_Click(object sender, EventArgs e)
        {
            if (!System.IO.File.Exists(championListFileName))
            {
                Interaction.MsgBox("Error! No local copy of '" + championListFileName + "' was found!" + "\r\n\r\n" + "Please download a new copy! If you are unable to download a copy you can create your own-- In the same folder as this app's .exe create a text file called '" + championListFileName + "'.\r\n\r\nFull path of file to create: \r\n" + Application.StartupPath + @"\" + championListFileName + "\r\n\r\n" + "The first line of the text file should be '" + championListVerificationKey + "'. Then on each subsequent line place the name of each champion...\r\n\r\n" + championListVerificationKey + "\r\n" + "Aatrox" + "\r\n" + "Ahri" + "\r\n" + "Akali" + "\r\n" + "Alistar" + "\r\n" + "...", MsgBoxStyle.Critical, "Seltania's LoL Cooldown Assistant");
            }
            else
            {
                LoadChampions();
                timerChampionListLocalCopyDownloadAction.Enabled = true;
                timerChampionListLocalCopyDownloadAction.Start();
                panelReloadLocalCopy.BackColor = Color.Green;
                btnReloadChampionListLocalCopy.Enabled = false;
                lblChampionListLocalCopyAction.Text = "DONE!";
            }
        }

        private void btnStartAssistant_Click(object sender, EventArgs e)
        {
            if (champions == null)
            {
                Interaction.MsgBox("Error! Invalid champions list. Please try downloading the list again Or reloading the local copy.", MsgBoxStyle.Critical, "Seltania's LoL Cooldown Assistant");
                return;
            }

            if (cooldownList == null)
            {
                Interaction.MsgBox("Error! Invalid cooldown list. Please try downloading the list again Or reloading the local copy.", MsgBoxStyle.Critical, "Seltania's LoL Cooldown Assistant");
                return;
            }

            if ((Operators.CompareString(txtboxNotesLocation.Text, "", false) == 0) | !(MyProject.Computer.FileSystem.FileExists(txtboxNotesLocation.Text)))
            {
                Interaction.MsgBox("Error! Invalid path to the MyNotes.txt file. The file does not exist. Please create it from in game by typing '/n test' into the game chat and then relaunch this application.", MsgBoxStyle.Critical, "Seltania's LoL Cooldown Assistant");
                return;
            }
            MyProject.Forms.overlay.Show();
            MyProject.Forms.overlay.UpdateFormPosition();

            btnStartAssistant.Enabled = false;
            btnStartAssistant.Visible = false;

            btnStopAssistant.Enabled = true;
            btnStopAssistant.Visible = true;
        }

        private void btnStopAssistant_Click(object sender, EventArgs e)
        {
            MyProject.Forms.overlay.Hide();

            btnStartAssistant.Enabled = true;
            btnStartAssistant.Visible = true;

            btnStopAssistant.Enabled = false;
            btnStopAssistant.Visible = false;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var fd = new OpenFileDialog())
            {
                fd.Filter = "Text Files (*.txt)|*.txt";
                if (MyProject.Computer.FileSystem.DirectoryExists(@"C:\Riot Games\League of Legends"))
                {
                    fd.InitialDirectory = @"C:\Riot Games\League of Legends";
                }
                else
                {
                    fd.InitialDirectory = @"C:\";
                }

                if (fd.ShowDialog() == DialogResult.OK)
                {
                    txtboxNotesLocation.Text = fd.FileName;
                }
            }
        }

        private void btnLocateNotesDefaultLocation_Click(object sender, EventArgs e)
        {
            using (var fd = new OpenFileDialog())
            {
                if (MyProject.Computer.FileSystem.FileExists(defaultNotesLocation))
                {
                    fd.InitialDirectory = defaultNotesLocation;
                    txtboxNotesLocation.Text = defaultNotesLocation;
                    MySettingsProperty.Settings.MyNotesLocation = defaultNotesLocation;
                    MySettingsProperty.Settings.Save();
                }
                else
                {
                    Interaction.MsgBox("No file found.", MsgBoxStyle.OkOnly);
                }
            }
        }

        private void btnForceCooldownListDownload_Click(object sender, EventArgs e)
        {
            btnForceCooldownListDownload.Enabled = false;
            panelCooldownListDownload.BackColor = Color.Green;
            try
            {
                DownloadPasteBin(txtboxCooldownListURL.Text, ref cooldownListFileName);
            }
            catch (Exception ex)
            {
                Interaction.MsgBox("There was an error while downloading the cooldown list.\r\nError: '" + ex.Message + "'", MsgBoxStyle.Critical, "Error!");
                panelCooldownListDownload.BackColor = Color.Transparent;
                btnForceCooldownListDownload.Enabled = true;
                return;
            }
            timerCooldownListDownloadAction.Enabled = true;
            timerCooldownListDownloadAction.Start();
            lblCooldownListDownloadAction.Text = "DONE!";
            LoadCooldowns();
        }

        private void btnSaveNotesLocation_Click(object sender, EventArgs e)
        {
            if (MyProject.Computer.FileSystem.FileExists(txtboxNotesLocation.Text))
            {
                MySettingsProperty.Settings.MyNotesLocation = txtboxNotesLocation.Text;
                MySettingsProperty.Settings.Save();
                panelNotesLocationSave.BackColor = Color.Green;
                lblNotesLocationSavedAction.Text = "DONE!";
                timerNotesLocationSavedAction.Enabled = true;
                timerNotesLocationSavedAction.Start();
                btnSaveNotesLocation.Enabled = false;
            }
        }

        private void btnReloadCooldownListLocalCopy_Click(object sender, EventArgs e)
        {
        }

        private void btnCooldownListDefaultURL_Click(object sender, EventArgs e)
        {
            txtboxCooldownListURL.Text = "https://pastebin.com/raw/NbBJMUY4";
        }

        private void btnChooseBGColour_Click(object sender, EventArgs e)
        {
            Interaction.MsgBox("Temporarily Disabled.", MsgBoxStyle.OkOnly);
        }

        private void btnTestWarningSound_Click(object sender, EventArgs e)
        {
            var manager = new AppAudioManager();

            float newSpotVol = 10f;
            AppAudioManager.SetApplicationVolume(MyProject.Application.Info.AssemblyName, newSpotVol);
            MyProject.Computer.Audio.Play(Resources.alert, AudioPlayMode.Background);
        }

        private void txtboxChampionListURL_TextChanged(object sender, EventArgs e)
        {
            MySettingsProperty.Settings.championListURL = txtboxChampionListURL.Text;
            MySettingsProperty.Settings.Save();
        }

        private void cbAutoStart_CheckedChanged(object sender, EventArgs e)
        {
            MySettingsProperty.Settings.autoStart = cbAutoStart.Checked;
            MySettingsProperty.Settings.Save();
        }

        private void txtboxCooldownListURL_TextChanged(object sender, EventArgs e)
        {
            MySettingsProperty.Settings.cooldownListURL = txtboxCooldownListURL.Text;
            MySettingsProperty.Settings.Save();
        }

        private void trackbarTransparency_Scroll(object sender, EventArgs e)
        {
            lblTransparencyDisplay.Text = Conversions.ToString(trackbarTransparency.Value) + "%";
            MySettingsProperty.Settings.displayTransparency = trackbarTransparency.Value;
            MySettingsProperty.Settings.Save();
        }

        private void txtboxDisplayFormX_TextChanged(object sender, EventArgs e)
        {
            var regex = new Regex("[^\\d]");
            txtboxDisplayFormX.Text = regex.Replace(txtboxDisplayFormX.Text, "");
            if (Operators.CompareString(txtboxDisplayFormX.Text, "", false) == 0)
            {
                MySettingsProperty.Settings.displayFormX = 0;
            }
            else
            {
                MySettingsProperty.Settings.displayFormX = Convert.ToInt32(txtboxDisplayFormX.Text);
            }

            MySettingsProperty.Settings.Save();
            WriteDebug("Saved new Form X Postion: " + Conversions.ToString(MySettingsProperty.Settings.displayFormX));
        }

        private void cbPlayWarningSound_CheckedChanged(object sender, EventArgs e)
        {
            MySettingsProperty.Settings.playWarningSound = cbPlayWarningSound.Checked;
            MySettingsProperty.Settings.Save();
        }

        private void txtboxDisplayFormY_TextChanged(object sender, EventArgs e)
        {
            var regex = new Regex("[^\\d]");
            txtboxDisplayFormY.Text = regex.Replace(txtboxDisplayFormY.Text, "");
            if (Operators.CompareString(txtboxDisplayFormY.Text, "", false) == 0)
            {
                MySettingsProperty.Settings.displayFormY = 0;
            }
            else
            {
                MySettingsProperty.Settings.displayFormY = Convert.ToInt32(txtboxDisplayFormY.Text);
            }

            MySettingsProperty.Settings.Save();
            WriteDebug("Saved new Form Y Postion: " + Conversions.ToString(MySettingsProperty.Settings.displayFormY));
        }

        private void LoadChampions()
        {
            if (System.IO.File.Exists(championListFileName))
            {
                champions = System.IO.File.ReadAllLines(championListFileName);
                if (!(champions[0].Equals(championListVerificationKey)))
                {
                    lblChampionsLoadedInfo.ForeColor = Color.Red;
                    lblChampionsLoadedInfo.Text = "Error! Invalid champions list";
                    champions = null;
                    return;
                }
                var tmpChampionsList = champions.ToList();
                tmpChampionsList.RemoveAt(0);
                champions = tmpChampionsList.ToArray();
                lbChampions.Items.Clear();
                foreach (var s in champions)
                    lbChampions.Items.Add(s);
                lblChampionsLoadedInfo.ForeColor = Color.Green;
                lblChampionsLoadedInfo.Text = "Champions Loaded: " + Conversions.ToString(champions.Length);
            }
        }

        private void LoadCooldowns()
        {
            if (System.IO.File.Exists(cooldownListFileName))
            {
                var tmpFileLines = System.IO.File.ReadAllLines(cooldownListFileName);
                if (!(tmpFileLines[0].Equals(cooldownListVerificationKey)))
                {
                    lblCooldownsLoadedInfo.ForeColor = Color.Red;
                    lblCooldownsLoadedInfo.Text = "Error! Invalid cooldowns list";
                    cooldownList = null;
                    return;
                }

                var tmpCooldownList = tmpFileLines.ToList();
                tmpCooldownList.RemoveAt(0); // remove the first line
                tmpFileLines = tmpCooldownList.ToArray();
                cooldownList = null;
                cooldownList = new sCooldown[((tmpFileLines.Length - 1) + 1)];
                for (int i = 0, loopTo = tmpFileLines.Length - 1; i <= loopTo; i++)
                {
                    string[] tmpCooldownData = tmpFileLines[i].Split(',');
                    if (tmpCooldownData.Length == 3)
                    {
                        var workingStruct = new sCooldown();
                        workingStruct.name = tmpCooldownData[0].Replace(" ", "");
                        workingStruct.cooldownMaxTime = Conversions.ToInteger(tmpCooldownData[1].Replace(" ", ""));
                        workingStruct.colour = tmpCooldownData[2].Replace(" ", "");
                        cooldownList[i] = workingStruct;
                    }
                }

                if (DebugMode)
                {
                    for (int i = 0, loopTo1 = cooldownList.Length - 1; i <= loopTo1; i++)
                    {
                        WriteDebug("Cooldown found: " + "'" + cooldownList[i].name + "', '" + Conversions.ToString(cooldownList[i].cooldownMaxTime) + "', '" + cooldownList[i].colour + "'");
                    }
                }
            }
        }

        public void WriteDebug(string s)
        {
            Console.WriteLine(s);
        }

        private void timerChampionListDownloadAction_Tick(object sender, EventArgs e)
        {
            panelDownloadChampionList.BackColor = Color.Transparent;
            panelDownloadChampionList.ForeColor = Color.Black;
            lblChampionListDownloadAction.Text = "";
            timerChampionListDownloadAction.Stop();
            timerChampionListDownloadAction.Enabled = false;
            btnForceChampionListDownload.Enabled = true;
        }

        private void timerChampionListLocalCopyDownloadAction_Tick(object sender, EventArgs e)
        {
            panelReloadLocalCopy.BackColor = Color.Transparent;
            lblChampionListLocalCopyAction.Text = "";
            timerChampionListLocalCopyDownloadAction.Enabled = false;
            timerChampionListLocalCopyDownloadAction.Stop();
            btnReloadChampionListLocalCopy.Enabled = true;
        }

        private void timerNotesLocationSavedAction_Tick(object sender, EventArgs e)
        {
            panelNotesLocationSave.BackColor = Color.Transparent;
            lblNotesLocationSavedAction.Text = "";
            timerNotesLocationSavedAction.Enabled = false;
            timerNotesLocationSavedAction.Stop();
            btnSaveNotesLocation.Enabled = true;
        }

        private void timerCooldownListDownloadAction_Tick(object sender, EventArgs e)
        {
            panelCooldownListDownload.BackColor = Color.Transparent;
            lblCooldownListDownloadAction.Text = "";
            timerCooldownListDownloadAction.Enabled = false;
            btnForceCooldownListDownload.Enabled = true;
        }

        private void Timer1_Tick(object sender, EventArgs e)
        {
            var manager = new AppAudioManager();

            if (AppAudioManager.GetApplicationVolume(MyProject.Application.Info.AssemblyName).HasValue)
            {
                WriteDebug(Conversions.ToString(AppAudioManager.GetApplicationVolume(MyProject.Application.Info.AssemblyName).Value));
            }
        }
    }
}
