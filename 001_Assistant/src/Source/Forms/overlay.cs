using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.VisualBasic;

namespace GarteVo
{
    /// <summary>
    /// Borderless, topmost overlay that lists the running cooldown timers. It reads commands from
    /// the MyNotes file and counts the timers down once per second.
    /// </summary>
    public class overlay : Form
    {
        // set the Dlls here to be used within
        [DllImport("user32", EntryPoint = "GetForegroundWindow", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        static extern IntPtr GetForegroundWindow();

        [DllImport("user32", EntryPoint = "GetWindowText", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int cch);

        [DllImport("user32", EntryPoint = "SetWindowLongA", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        private static extern long SetWindowLong(long hwnd, long nIndex, long dwNewLong);

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetLayeredWindowAttributes")]
        public static extern bool SetLayeredWindowAttributes(IntPtr hWnd, int crKey, byte alpha, int dwFlags);

        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_TRANSPARENT = 0x20;

        private IContainer components;
        /// <summary>
        /// Both timers are enabled here, so polling and countdown start as soon as the form is
        /// constructed. They belong to components and stop when it is disposed.
        /// </summary>
        internal System.Windows.Forms.Timer timerOverlayLoop;
        internal System.Windows.Forms.Timer timerGUIUpdate;
        /// <summary>
        /// A black list background matches TransparencyKey, so only the coloured text of each row
        /// shows.
        /// </summary>
        internal ListView GUIList;
        internal ColumnHeader ColumnHeader1;
        internal ColumnHeader ColumnHeader2;
        internal ColumnHeader ColumnHeader3;

        // a list of cooldown timers that is edited when commands are entered by the player
        public List<CooldownTimer> ActiveCooldownTimers;

        /// <summary>
        /// Class representing a cooldown timer ticking down for a specific champion
        /// </summary>
        public class CooldownTimer
        {
            public startupForm.sCooldown cooldown;   // cooldown used to determine initial timer, name, etc.
            public string champ;                     // champion name
            /// <summary>
            /// Seconds left; the timer is removed once this reaches 0, so the lowest value shown is
            /// 1.
            /// </summary>
            public int curTimer;                     // current timer clock time
        }

        public overlay()
        {
            Load += overlay_Load;
            ActiveCooldownTimers = new List<CooldownTimer>();

            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.timerOverlayLoop = new System.Windows.Forms.Timer(this.components);
            this.timerGUIUpdate = new System.Windows.Forms.Timer(this.components);
            this.GUIList = new ListView();
            this.ColumnHeader1 = new ColumnHeader();
            this.ColumnHeader2 = new ColumnHeader();
            this.ColumnHeader3 = new ColumnHeader();
            this.SuspendLayout();
            //
            // timerOverlayLoop
            //
            this.timerOverlayLoop.Enabled = true;
            this.timerOverlayLoop.Interval = 500;
            this.timerOverlayLoop.Tick += timerOverlayLoop_Tick;
            //
            // timerGUIUpdate
            //
            this.timerGUIUpdate.Enabled = true;
            this.timerGUIUpdate.Interval = 1000;
            this.timerGUIUpdate.Tick += timerGUIUpdate_Tick;
            //
            // GUIList
            //
            this.GUIList.Activation = ItemActivation.TwoClick;
            this.GUIList.BackColor = Color.Black;
            this.GUIList.BorderStyle = BorderStyle.None;
            this.GUIList.Columns.AddRange(new ColumnHeader[] { this.ColumnHeader1, this.ColumnHeader2, this.ColumnHeader3 });
            this.GUIList.Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.GUIList.ForeColor = Color.White;
            this.GUIList.HideSelection = false;
            this.GUIList.Location = new Point(0, 0);
            this.GUIList.MultiSelect = false;
            this.GUIList.Name = "GUIList";
            this.GUIList.Size = new Size(275, 225);
            this.GUIList.TabIndex = 0;
            this.GUIList.UseCompatibleStateImageBehavior = false;
            this.GUIList.View = View.Details;
            this.GUIList.SelectedIndexChanged += GUIList_SelectedIndexChanged;
            //
            // ColumnHeader1
            //
            this.ColumnHeader1.Text = "Champion";
            this.ColumnHeader1.Width = 120;
            //
            // ColumnHeader2
            //
            this.ColumnHeader2.Text = "Cooldown";
            this.ColumnHeader2.Width = 111;
            //
            // ColumnHeader3
            //
            this.ColumnHeader3.Text = "Timer";
            this.ColumnHeader3.Width = 41;
            //
            // overlay
            //
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.ClientSize = new Size(275, 225);
            this.Controls.Add(this.GUIList);
            this.ForeColor = Color.White;
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "overlay";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "overlay";
            this.TopMost = true;
            this.TransparencyKey = Color.Black;
            this.ResumeLayout(false);
        }

        private void overlay_Load(object sender, EventArgs e)
        {
            TopMost = true;
            // Headers are hidden at load, so only the rows appear on the overlay.
            GUIList.HeaderStyle = ColumnHeaderStyle.None;

            // allow the form to be clicked through
            SetWindowLong(GUIList.Handle, GWL_EXSTYLE, WS_EX_TRANSPARENT);
        }

        public void UpdateFormPosition()
        {
            // when called, update the position and style of the overlay using the settings stored
            Location = new System.Drawing.Point((int)My.MySettingsProperty.Settings["displayFormX"],
                                               (int)My.MySettingsProperty.Settings["displayFormY"]);
            // The setting is a percentage: 80 becomes an Opacity of 0.8.
            Opacity = Convert.ToDouble(My.MySettingsProperty.Settings["displayTransparency"]) / 100d;
            // TransparencyKey is black, so a black background colour makes the form's background
            // fully see-through and leaves only the list text visible.
            BackColor = (Color)My.MySettingsProperty.Settings["backgroundColour"];
        }

        private string GetCaption()
        {
            StringBuilder lpText = new StringBuilder(256);
            // The buffer holds 256 characters, so longer captions are cut to 255.
            GetWindowText(GetForegroundWindow(), lpText, lpText.Capacity);
            return lpText.ToString();
        }

        /// <summary>
        /// Runs every 500 ms and polls the MyNotes file for commands written by another process.
        /// </summary>
        private void timerOverlayLoop_Tick(object sender, EventArgs e)
        {
            // if valid data is loaded from the name database or cooldown database
            if ((My.MyProject.Forms.startupForm.champions != null) && (My.MyProject.Forms.startupForm.champions.Length > 0) && (My.MyProject.Forms.startupForm.cooldownList != null) && (My.MyProject.Forms.startupForm.cooldownList.Length > 0))
            {
                // if the IPC file has been defined and exists
                if (My.MyProject.Computer.FileSystem.FileExists((string)My.MySettingsProperty.Settings["MyNotesLocation"]))
                {
                    // open up the file for reading
                    StreamReader SR = new StreamReader((string)My.MySettingsProperty.Settings["MyNotesLocation"]);

                    int champArrayIndex, cooldownArrayIndex;    // positions in arrays
                    string input;                               // input of line command
                    string[] args;                              // arguments within said line
                    int input_offset;                           // time offset for timer
                    CooldownTimer newCooldownTimer;             // new cooldown timer to use for storage

                    // read until the file has no more lines
                    while (SR.Peek() != -1)
                    {
                        // read in the line of text
                        input = SR.ReadLine();
                        My.MyProject.Forms.startupForm.WriteDebug("MyNotes line read: '" + input + "'");

                        // split input into args
                        args = Strings.Split(input, " ");

                        // if no arguments are found
                        if (args.Length == 0)
                        {
                            My.MyProject.Forms.startupForm.WriteDebug("No args found. Exiting loop.");
                            break;
                        }

                        // if the first argument is non-empty
                        if (!(args[0].Equals("")))
                        {
                            // remove carriage return, newlines, and carriage return + new lines from the full array
                            for (int i = 0; i <= (args.Length - 1); i++)
                            {
                                args[i] = args[i].Replace("\r", "").Replace("\n", "").Replace("\r\n", "");
                            }

                            // if there is only 1 argument (instead of 2-3), use the shortened method instead
                            if (args.Length == 1)
                            {
                                // log debug info
                                My.MyProject.Forms.startupForm.WriteDebug(args[0]);

                                // if the argument is 'D' for dragon
                                if (args[0].Substring(0, 1).ToLower() == "d")
                                {
                                    // find the dragon cooldown
                                    for (int i = 0; i <= (My.MyProject.Forms.startupForm.cooldownList.Length - 1); i++)
                                    {
                                        // if the cooldown matches the notification
                                        if (My.MyProject.Forms.startupForm.cooldownList[i].name.ToLower().Equals("dragon"))
                                        {
                                            // make a timer for dragon
                                            CooldownTimer dragonTimer = new CooldownTimer();
                                            dragonTimer.champ = "Dragon";
                                            dragonTimer.cooldown = My.MyProject.Forms.startupForm.cooldownList[i];
                                            // Objective timers take the full cooldown with no
                                            // offset.
                                            dragonTimer.curTimer = dragonTimer.cooldown.cooldownMaxTime;

                                            // add the new dragon timer event
                                            ActiveCooldownTimers.Add(dragonTimer);

                                            // break out of the for loop
                                            break;
                                        }
                                    }
                                }
                                // if the argument is 'R' for Rift Herald
                                else if (args[0].Substring(0, 1).ToLower() == "r")
                                {
                                    // find the Rift Herald cooldown
                                    for (int i = 0; i <= (My.MyProject.Forms.startupForm.cooldownList.Length - 1); i++)
                                    {
                                        // if the cooldown matches the notification
                                        if (My.MyProject.Forms.startupForm.cooldownList[i].name.ToLower().Equals("rift"))
                                        {
                                            // make a timer for rift
                                            CooldownTimer riftTimer = new CooldownTimer();
                                            riftTimer.champ = "Rift Herald";
                                            riftTimer.cooldown = My.MyProject.Forms.startupForm.cooldownList[i];
                                            riftTimer.curTimer = riftTimer.cooldown.cooldownMaxTime;

                                            // add the new rift timer event
                                            ActiveCooldownTimers.Add(riftTimer);

                                            // break out of the for loop
                                            break;
                                        }
                                    }
                                }
                            }
                            // else check if it is a Champion + Cooldown command
                            else
                            {
                                // search through the names array for a match
                                champArrayIndex = -1;
                                cooldownArrayIndex = -1;

                                for (int i = 0; i <= (My.MyProject.Forms.startupForm.champions.Length - 1); i++)
                                {
                                    // if the arguemnt for champion equals the champion name
                                    if ((args[0].Length <= My.MyProject.Forms.startupForm.champions[i].Length) && (My.MyProject.Forms.startupForm.champions[i].ToLower().Substring(0, args[0].Length).Equals(args[0].ToLower())))
                                    {
                                        champArrayIndex = i;
                                        break;
                                    }
                                }

                                // search through the cooldown array for a match
                                for (int i = 0; i <= (My.MyProject.Forms.startupForm.cooldownList.Length - 1); i++)
                                {
                                    // if the cooldown matches the notification
                                    if ((args[1].Length <= My.MyProject.Forms.startupForm.cooldownList[i].name.Length) && (My.MyProject.Forms.startupForm.cooldownList[i].name.ToLower().Substring(0, args[1].Length).Equals(args[1].ToLower())))
                                    {
                                        cooldownArrayIndex = i;
                                        break;
                                    }
                                }

                                // if the index is less than 0, it means the champion/cooldown is not supported and should be ignored
                                if ((champArrayIndex >= 0) & (cooldownArrayIndex >= 0))
                                {
                                    // if an offset for the notification was defined, use it otherwise use the notification timer
                                    input_offset = 0;
                                    double parsedOffset;
                                    // The offset is read only when there are exactly three words;
                                    // with a fourth word it is ignored and the timer starts at the
                                    // full cooldown.
                                    if ((args.Length == 3) && (Information.IsNumeric(args[2])) && double.TryParse(args[2], out parsedOffset))
                                    {
                                        // The value is clamped to -500..1000 seconds, then
                                        // rounded, so "2.6" gives 3, "5000" gives 1000 and "-900"
                                        // gives -500. Both IsNumeric and TryParse must accept the
                                        // text, or the offset stays 0.
                                        input_offset = (int)Math.Round(Math.Max(-500d, Math.Min(1000d, parsedOffset)));

                                        // don't allow overages
                                        if (input_offset > 1000)
                                        {
                                            input_offset = 1000;
                                        }
                                        // don't allow values below -500
                                        if (input_offset < -500)
                                        {
                                            input_offset = -500;
                                        }
                                    }

                                    // log debug info
                                    My.MyProject.Forms.startupForm.WriteDebug(My.MyProject.Forms.startupForm.champions[champArrayIndex] + " - " + My.MyProject.Forms.startupForm.cooldownList[cooldownArrayIndex].name);

                                    // add a new cooldown timer to the list of active timers
                                    newCooldownTimer = new CooldownTimer();
                                    newCooldownTimer.champ = My.MyProject.Forms.startupForm.champions[champArrayIndex];
                                    newCooldownTimer.cooldown = My.MyProject.Forms.startupForm.cooldownList[cooldownArrayIndex];
                                    // The offset is added to the full cooldown, e.g. 300 + 20 =
                                    // 320 seconds. An offset at or below minus the cooldown leaves
                                    // a timer that is dropped on the next GUI tick without ever
                                    // being shown.
                                    newCooldownTimer.curTimer = newCooldownTimer.cooldown.cooldownMaxTime + input_offset;

                                    // add the new cooldown 
                                    ActiveCooldownTimers.Add(newCooldownTimer);
                                }
                            }
                        }
                    }
                    // close the file and dispose it
                    SR.Close();
                    SR.Dispose();

                    // clear the MyNotes file
                    try
                    {
                        // Truncating the file means each command is acted on once. If the write
                        // fails it is only logged, and the same lines are read and added again on
                        // the next tick.
                        File.WriteAllText((string)My.MySettingsProperty.Settings["MyNotesLocation"], "");
                    }
                    catch (Exception ex)
                    {
                        My.MyProject.Forms.startupForm.WriteDebug("Error writing to the MyNotes.txt file:\r\n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Runs every 1000 ms and takes one off each timer, so curTimer counts seconds. The list is
        /// rebuilt from scratch on each tick. When no timers remain it is not touched, since the
        /// tick that removed the last timer already left it empty.
        /// </summary>
        private void timerGUIUpdate_Tick(object sender, EventArgs e)
        {
            // if there are active timers
            if (ActiveCooldownTimers != null && ActiveCooldownTimers.Count > 0)
            {
                // clear the ListView
                GUIList.Items.Clear();

                // create a list for timers to remove
                List<CooldownTimer> removeCooldownTimers = new List<CooldownTimer>();

                // loop through each timer and update the gui appropriately
                foreach (CooldownTimer tempTimer in ActiveCooldownTimers)
                {
                    // take a second off the timer
                    tempTimer.curTimer--;

                    // mark timers that have run out
                    if (tempTimer.curTimer <= 0)
                    {
                        // mark the timer for removal
                        removeCooldownTimers.Add(tempTimer);
                    }
                    else
                    {
                        // if warnings are enabled and the timer has 3 seconds left, play the alert sound
                        if ((bool)My.MySettingsProperty.Settings["playWarningSound"] & tempTimer.curTimer == 3)
                        {
                            My.MyProject.Computer.Audio.Play(GarteVo.My.Resources.Resources.alert, AudioPlayMode.Background);
                        }

                        // add it to GUIList
                        ListViewItem NewListItem = new ListViewItem(new string[] { tempTimer.champ, tempTimer.cooldown.name, Convert.ToString(tempTimer.curTimer) }, -1, ColorTranslator.FromHtml(tempTimer.cooldown.colour), Color.Empty, GUIList.Font);
                        GUIList.Items.Add(NewListItem);
                    }
                }

                // remove timers
                foreach (CooldownTimer timer in removeCooldownTimers)
                {
                    ActiveCooldownTimers.Remove(timer);
                }
                removeCooldownTimers.Clear();
                removeCooldownTimers = null;
            }
        }

        private void GUIList_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
    }
}
