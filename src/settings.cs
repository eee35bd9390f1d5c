/*
 * A settings dialog that loads values from the MainForm passed to its constructor into its
 * controls. While it is open, the difficulty radio buttons and the checkboxes rewrite the
 * search-depth controls. On OK it validates the numeric fields and writes depth and enddepth back
 * to that form. The remaining settings are only exposed through the public controls and the Cancel
 * flag.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace corner
{
	/// <summary>
	/// Summary description for settings.
	/// </summary>
	public class settings : System.Windows.Forms.Form
	{
		public System.Windows.Forms.TextBox depth;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.TextBox enddepth;
		public System.Windows.Forms.CheckBox AutoSv;
		public System.Windows.Forms.CheckBox Unlimited;
		private System.Windows.Forms.RadioButton VeryEasy;
		private System.Windows.Forms.RadioButton Easy;
		private System.Windows.Forms.RadioButton Medium;
		private System.Windows.Forms.RadioButton Hard;
		private System.Windows.Forms.RadioButton Grossmeister;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		public System.Windows.Forms.TextBox MemLimit;
		private System.Windows.Forms.Label MemLabel;
		private System.Windows.Forms.RadioButton UserSelect;
		public System.Windows.Forms.CheckBox Zevok;
		public System.Windows.Forms.TextBox ZevokPercent;
		/// <summary>
		/// Set once by the constructor; settings_Load reads from it and buttonOK_Click writes depth
		/// and enddepth into it.
		/// </summary>
		private MainForm mn;
		private System.Windows.Forms.GroupBox groupCalculation;
		private System.Windows.Forms.GroupBox groupDifficulty;
		private System.Windows.Forms.GroupBox groupOther;
		public System.Windows.Forms.TextBox NameBox;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		public System.Windows.Forms.RadioButton GamerGood;
		public System.Windows.Forms.RadioButton GamerMid;
		public System.Windows.Forms.RadioButton GamerBad;
		private System.Windows.Forms.GroupBox groupGamer;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Becomes true only through the Cancel button, so closing by other means leaves it false.
		/// </summary>
		public bool Cancel = false;
		
		public settings(MainForm mn)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.mn = mn;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.depth = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.enddepth = new System.Windows.Forms.TextBox();
			this.AutoSv = new System.Windows.Forms.CheckBox();
			this.Unlimited = new System.Windows.Forms.CheckBox();
			this.groupCalculation = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.ZevokPercent = new System.Windows.Forms.TextBox();
			this.Zevok = new System.Windows.Forms.CheckBox();
			this.MemLabel = new System.Windows.Forms.Label();
			this.MemLimit = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.groupDifficulty = new System.Windows.Forms.GroupBox();
			this.Grossmeister = new System.Windows.Forms.RadioButton();
			this.UserSelect = new System.Windows.Forms.RadioButton();
			this.Hard = new System.Windows.Forms.RadioButton();
			this.Medium = new System.Windows.Forms.RadioButton();
			this.Easy = new System.Windows.Forms.RadioButton();
			this.VeryEasy = new System.Windows.Forms.RadioButton();
			this.groupOther = new System.Windows.Forms.GroupBox();
			this.groupGamer = new System.Windows.Forms.GroupBox();
			this.NameBox = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.GamerGood = new System.Windows.Forms.RadioButton();
			this.GamerMid = new System.Windows.Forms.RadioButton();
			this.GamerBad = new System.Windows.Forms.RadioButton();
			this.groupCalculation.SuspendLayout();
			this.groupDifficulty.SuspendLayout();
			this.groupOther.SuspendLayout();
			this.groupGamer.SuspendLayout();
			this.SuspendLayout();
			// 
			// depth
			// 
			this.depth.Location = new System.Drawing.Point(128, 24);
			this.depth.Name = "depth";
			this.depth.Size = new System.Drawing.Size(24, 20);
			this.depth.TabIndex = 0;
			this.depth.Text = "5";
			this.depth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.depth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.depth_KeyDown);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = "Глубина просчета:";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(64, 328);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(104, 24);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(376, 328);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(112, 24);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Отмена";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 32);
			this.label2.TabIndex = 5;
			this.label2.Text = "Глубина просчета в эндшпиле:";
			// 
			// enddepth
			// 
			this.enddepth.Location = new System.Drawing.Point(128, 88);
			this.enddepth.Name = "enddepth";
			this.enddepth.Size = new System.Drawing.Size(24, 20);
			this.enddepth.TabIndex = 4;
			this.enddepth.Text = "4";
			this.enddepth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.enddepth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.enddepth_KeyDown);
			this.enddepth.TextChanged += new System.EventHandler(this.enddepth_TextChanged);
			// 
			// AutoSv
			// 
			this.AutoSv.Location = new System.Drawing.Point(8, 24);
			this.AutoSv.Name = "AutoSv";
			this.AutoSv.Size = new System.Drawing.Size(112, 24);
			this.AutoSv.TabIndex = 8;
			this.AutoSv.Text = "Автосохранение";
			this.AutoSv.CheckedChanged += new System.EventHandler(this.AutoSv_CheckedChanged);
			// 
			// Unlimited
			// 
			this.Unlimited.Location = new System.Drawing.Point(176, 24);
			this.Unlimited.Name = "Unlimited";
			this.Unlimited.Size = new System.Drawing.Size(168, 16);
			this.Unlimited.TabIndex = 9;
			this.Unlimited.Text = "Неограниченный просчет";
			this.Unlimited.CheckedChanged += new System.EventHandler(this.Unlimited_CheckedChanged);
			// 
			// groupCalculation
			// 
			this.groupCalculation.Controls.Add(this.label5);
			this.groupCalculation.Controls.Add(this.label4);
			this.groupCalculation.Controls.Add(this.label3);
			this.groupCalculation.Controls.Add(this.ZevokPercent);
			this.groupCalculation.Controls.Add(this.Zevok);
			this.groupCalculation.Controls.Add(this.label1);
			this.groupCalculation.Controls.Add(this.depth);
			this.groupCalculation.Controls.Add(this.Unlimited);
			this.groupCalculation.Controls.Add(this.label2);
			this.groupCalculation.Controls.Add(this.enddepth);
			this.groupCalculation.Location = new System.Drawing.Point(192, 8);
			this.groupCalculation.Name = "groupCalculation";
			this.groupCalculation.Size = new System.Drawing.Size(352, 176);
			this.groupCalculation.TabIndex = 10;
			this.groupCalculation.TabStop = false;
			this.groupCalculation.Text = "Управление просчетом ходов";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(176, 80);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(160, 40);
			this.label5.TabIndex = 14;
			this.label5.Text = "Меньше 3 ставить нельзя - не расставит пешки!!!";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(168, 152);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 16);
			this.label4.TabIndex = 13;
			this.label4.Text = "% случаев";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(112, 152);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(24, 16);
			this.label3.TabIndex = 12;
			this.label3.Text = "в";
			// 
			// ZevokPercent
			// 
			this.ZevokPercent.Location = new System.Drawing.Point(136, 152);
			this.ZevokPercent.Name = "ZevokPercent";
			this.ZevokPercent.Size = new System.Drawing.Size(24, 20);
			this.ZevokPercent.TabIndex = 11;
			this.ZevokPercent.Text = "";
			// 
			// Zevok
			// 
			this.Zevok.Location = new System.Drawing.Point(16, 152);
			this.Zevok.Name = "Zevok";
			this.Zevok.Size = new System.Drawing.Size(64, 16);
			this.Zevok.TabIndex = 10;
			this.Zevok.Text = "Зевки";
			this.Zevok.CheckedChanged += new System.EventHandler(this.Zevok_CheckedChanged);
			// 
			// MemLabel
			// 
			this.MemLabel.Location = new System.Drawing.Point(312, 16);
			this.MemLabel.Name = "MemLabel";
			this.MemLabel.Size = new System.Drawing.Size(216, 40);
			this.MemLabel.TabIndex = 17;
			// 
			// MemLimit
			// 
			this.MemLimit.Location = new System.Drawing.Point(272, 24);
			this.MemLimit.Name = "MemLimit";
			this.MemLimit.Size = new System.Drawing.Size(24, 20);
			this.MemLimit.TabIndex = 16;
			this.MemLimit.Text = "";
			this.MemLimit.TextChanged += new System.EventHandler(this.MemLimit_TextChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(184, 24);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 32);
			this.label6.TabIndex = 15;
			this.label6.Text = "Лимит памяти(МБ):";
			// 
			// groupDifficulty
			// 
			this.groupDifficulty.Controls.Add(this.Grossmeister);
			this.groupDifficulty.Controls.Add(this.UserSelect);
			this.groupDifficulty.Controls.Add(this.Hard);
			this.groupDifficulty.Controls.Add(this.Medium);
			this.groupDifficulty.Controls.Add(this.Easy);
			this.groupDifficulty.Controls.Add(this.VeryEasy);
			this.groupDifficulty.Location = new System.Drawing.Point(8, 8);
			this.groupDifficulty.Name = "groupDifficulty";
			this.groupDifficulty.Size = new System.Drawing.Size(176, 176);
			this.groupDifficulty.TabIndex = 11;
			this.groupDifficulty.TabStop = false;
			this.groupDifficulty.Text = "Уровень сложности";
			// 
			// Grossmeister
			// 
			this.Grossmeister.Location = new System.Drawing.Point(16, 120);
			this.Grossmeister.Name = "Grossmeister";
			this.Grossmeister.Size = new System.Drawing.Size(112, 16);
			this.Grossmeister.TabIndex = 5;
			this.Grossmeister.Text = "Гроссмейстер";
			this.Grossmeister.CheckedChanged += new System.EventHandler(this.Grossmeister_CheckedChanged);
			// 
			// UserSelect
			// 
			this.UserSelect.Checked = true;
			this.UserSelect.Location = new System.Drawing.Point(16, 144);
			this.UserSelect.Name = "UserSelect";
			this.UserSelect.Size = new System.Drawing.Size(112, 16);
			this.UserSelect.TabIndex = 4;
			this.UserSelect.TabStop = true;
			this.UserSelect.Text = "Выборочный";
			this.UserSelect.CheckedChanged += new System.EventHandler(this.UserSelect_CheckedChanged);
			// 
			// Hard
			// 
			this.Hard.Location = new System.Drawing.Point(16, 96);
			this.Hard.Name = "Hard";
			this.Hard.Size = new System.Drawing.Size(112, 16);
			this.Hard.TabIndex = 3;
			this.Hard.Text = "Сложный";
			this.Hard.CheckedChanged += new System.EventHandler(this.Hard_CheckedChanged);
			// 
			// Medium
			// 
			this.Medium.Location = new System.Drawing.Point(16, 72);
			this.Medium.Name = "Medium";
			this.Medium.Size = new System.Drawing.Size(112, 16);
			this.Medium.TabIndex = 2;
			this.Medium.Text = "Средний";
			this.Medium.CheckedChanged += new System.EventHandler(this.Medium_CheckedChanged);
			// 
			// Easy
			// 
			this.Easy.Location = new System.Drawing.Point(16, 48);
			this.Easy.Name = "Easy";
			this.Easy.Size = new System.Drawing.Size(112, 16);
			this.Easy.TabIndex = 1;
			this.Easy.Text = "Легкий";
			this.Easy.CheckedChanged += new System.EventHandler(this.Easy_CheckedChanged);
			// 
			// VeryEasy
			// 
			this.VeryEasy.Location = new System.Drawing.Point(16, 24);
			this.VeryEasy.Name = "VeryEasy";
			this.VeryEasy.Size = new System.Drawing.Size(112, 16);
			this.VeryEasy.TabIndex = 0;
			this.VeryEasy.Text = "Очень легкий";
			this.VeryEasy.CheckedChanged += new System.EventHandler(this.VeryEasy_CheckedChanged);
			// 
			// groupOther
			// 
			this.groupOther.Controls.Add(this.AutoSv);
			this.groupOther.Controls.Add(this.MemLabel);
			this.groupOther.Controls.Add(this.MemLimit);
			this.groupOther.Controls.Add(this.label6);
			this.groupOther.Location = new System.Drawing.Point(8, 252);
			this.groupOther.Name = "groupOther";
			this.groupOther.Size = new System.Drawing.Size(536, 68);
			this.groupOther.TabIndex = 12;
			this.groupOther.TabStop = false;
			this.groupOther.Text = "Другое";
			// 
			// groupGamer
			// 
			this.groupGamer.Controls.Add(this.GamerBad);
			this.groupGamer.Controls.Add(this.GamerMid);
			this.groupGamer.Controls.Add(this.GamerGood);
			this.groupGamer.Controls.Add(this.label8);
			this.groupGamer.Controls.Add(this.label7);
			this.groupGamer.Controls.Add(this.NameBox);
			this.groupGamer.Location = new System.Drawing.Point(8, 192);
			this.groupGamer.Name = "groupGamer";
			this.groupGamer.Size = new System.Drawing.Size(536, 56);
			this.groupGamer.TabIndex = 13;
			this.groupGamer.TabStop = false;
			this.groupGamer.Text = "Информация об игроке";
			// 
			// NameBox
			// 
			this.NameBox.Location = new System.Drawing.Point(80, 24);
			this.NameBox.Name = "NameBox";
			this.NameBox.Size = new System.Drawing.Size(136, 20);
			this.NameBox.TabIndex = 0;
			this.NameBox.Text = "Неизвестный игрок";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(72, 24);
			this.label7.TabIndex = 1;
			this.label7.Text = "Ваше имя:";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(232, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(72, 24);
			this.label8.TabIndex = 2;
			this.label8.Text = "Вы играете:";
			// 
			// GamerGood
			// 
			this.GamerGood.Location = new System.Drawing.Point(312, 24);
			this.GamerGood.Name = "GamerGood";
			this.GamerGood.Size = new System.Drawing.Size(72, 16);
			this.GamerGood.TabIndex = 3;
			this.GamerGood.Text = "Хорошо";
			// 
			// GamerMid
			// 
			this.GamerMid.Checked = true;
			this.GamerMid.Location = new System.Drawing.Point(384, 24);
			this.GamerMid.Name = "GamerMid";
			this.GamerMid.Size = new System.Drawing.Size(72, 16);
			this.GamerMid.TabIndex = 4;
			this.GamerMid.TabStop = true;
			this.GamerMid.Text = "Средне";
			// 
			// GamerBad
			// 
			this.GamerBad.Location = new System.Drawing.Point(456, 24);
			this.GamerBad.Name = "GamerBad";
			this.GamerBad.Size = new System.Drawing.Size(72, 16);
			this.GamerBad.TabIndex = 5;
			this.GamerBad.Text = "Плохо";
			// 
			// settings
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(552, 363);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupGamer,
																		  this.groupOther,
																		  this.groupDifficulty,
																		  this.groupCalculation,
																		  this.buttonCancel,
																		  this.buttonOK});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "settings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Настройки";
			this.Load += new System.EventHandler(this.settings_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.settings_FormClosing);
			this.groupCalculation.ResumeLayout(false);
			this.groupDifficulty.ResumeLayout(false);
			this.groupOther.ResumeLayout(false);
			this.groupGamer.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			int memLimit;
			// Any unparsable value or one below 20 becomes "20"; this also fires
			// MemLimit_TextChanged, which refreshes MemLabel.
			if (!int.TryParse(MemLimit.Text, out memLimit) || memLimit < 20) MemLimit.Text ="20";
			// Because buttonOK has DialogResult.OK, the form still tries to close after this
			// return, and settings_FormClosing cancels that close.
			if (!NumbersEntered()) return; //не число - ввод не принимаем
			// Only these two values are copied back here; Parse cannot throw because
			// NumbersEntered has just succeeded.
			mn.depth = int.Parse(depth.Text);
			mn.enddepth = int.Parse(enddepth.Text); 
			this.Close ();
		}

		// Глубина, глубина эндшпиля и процент зевков - числа.
		private bool NumbersEntered()
		{
			int number;
			// ZevokPercent must hold an integer even while it is disabled; every preset and
			// settings_Load fill it for that reason.
			return int.TryParse(depth.Text, out number) && int.TryParse(enddepth.Text, out number) && int.TryParse(ZevokPercent.Text, out number);
		}

		private void settings_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if ((this.DialogResult == DialogResult.OK) && !NumbersEntered()) e.Cancel = true; //OK с не числом - окно остается открытым
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			int memLimit;
			// Same clamp as on OK, so MemLimit holds at least 20 whichever button closes the
			// dialog.
			if (!int.TryParse(MemLimit.Text, out memLimit) || memLimit < 20) MemLimit.Text ="20";
			Cancel = true;
			this.Close ();
		}

		private void settings_Load(object sender, System.EventArgs e)
		{
			// Any autosave value other than 2 counts as enabled.
			if (mn.autosave != 2) AutoSv.Checked = true;
			else AutoSv.Checked = false;

			depth.Text = Convert.ToString (mn.depth);
			// Checking Unlimited fires Unlimited_CheckedChanged, which writes "100" into depth
			// again; the handler only fires on a change, so the unchecked branch does not reset
			// depth to "5".
			if (mn.depth == 100) Unlimited.Checked = true;
			else Unlimited.Checked = false;

			enddepth.Text = Convert.ToString(mn.enddepth);

			Zevok.Checked = mn.Zevok;
			ZevokPercent.Text = Convert.ToString(mn.ZevokPercent);
			// For example, a PosLimit of 320000 gives 320000/80000+16 = 20 (integer division).
			MemLimit.Text = Convert.ToString(mn.PosLimit / 80000 + 16); 

			if (Unlimited.Checked == true) depth.Enabled = false;
			else depth.Enabled = true;

			if (Zevok.Checked == true) ZevokPercent.Enabled = true;
			else ZevokPercent.Enabled = false;

			NameBox.Text = mn.GamerName;
			// Values other than 1, 2 or 3 leave the designer default, GamerMid, checked.
			switch (mn.GamerStrength)
			{
				case 1: 
				{
					GamerBad.Checked = true;
					break;
				}
				case 2:
				{
					GamerMid.Checked = true;
					break;
				}
				case 3: 
				{
					GamerGood.Checked = true;
					break;
				}
			}
		}

		private void depth_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			
		}

		private void enddepth_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			
		}

		private void Unlimited_CheckedChanged(object sender, System.EventArgs e)
		{
			// Setting depth.Text here overwrites whatever the user typed: "100" when checked, "5"
			// when unchecked.
			if (Unlimited.Checked == true)
			{
				depth.Enabled = false;
				depth.Text = "100";
			}
			else
			{
				depth.Enabled = true;
				depth.Text = "5";
			}
		}

		private void enddepth_TextChanged(object sender, System.EventArgs e)
		{
			int end;
			// An entry such as "2" is raised to "3"; text that does not parse is left for
			// NumbersEntered to reject.
			if ((int.TryParse(enddepth.Text, out end))&&(end < 3))
			{
				enddepth.Text = "3";
			}
		}

		private void Zevok_CheckedChanged(object sender, System.EventArgs e)
		{
			if (Zevok.Checked == true) ZevokPercent.Enabled = true;
			else ZevokPercent.Enabled = false;
		}

		private void MemLimit_TextChanged(object sender, System.EventArgs e)
		{
			int memLimit;
			// Text longer than three characters, e.g. "1000", is replaced by "32", which re-enters
			// this handler and shows (32-16)*80 = 1280k.
			if (MemLimit.Text.Length > 3) MemLimit.Text = "32";
			if (int.TryParse(MemLimit.Text, out memLimit))
				MemLabel.Text = "При таком лимите можно просчитать до " + Convert.ToString((memLimit-16)*80) + "k позиций";
		}

		/// <summary>
		/// Each preset handler runs on every Checked change without testing Checked, so it also
		/// runs when its button is being unchecked; each one ends by disabling groupCalculation.
		/// </summary>
		private void VeryEasy_CheckedChanged(object sender, System.EventArgs e)
		{
			// Unlimited is cleared before depth is written, because clearing it sets depth to "5"
			// and the following line must overwrite that.
			Unlimited.Checked = false;
			depth.Text = "4";
			enddepth.Text = "3";
			Zevok.Checked = true;
			ZevokPercent.Text = "50";
			groupCalculation.Enabled = false;
		}

		private void Easy_CheckedChanged(object sender, System.EventArgs e)
		{
 			Unlimited.Checked = false;
			depth.Text = "4";
			enddepth.Text = "3";
			Zevok.Checked = true;
			ZevokPercent.Text = "20";
			groupCalculation.Enabled = false;
		}

		private void Medium_CheckedChanged(object sender, System.EventArgs e)
		{
			Unlimited.Checked = false;
			depth.Text = "4";
			enddepth.Text = "4";
			Zevok.Checked = false;
			ZevokPercent.Text = "0";
			groupCalculation.Enabled = false;
		}

		private void Hard_CheckedChanged(object sender, System.EventArgs e)
		{
			Unlimited.Checked = false;
			depth.Text = "6";
			enddepth.Text = "4";
			Zevok.Checked = false;
			ZevokPercent.Text = "0";
			groupCalculation.Enabled = false;
		}

		private void Grossmeister_CheckedChanged(object sender, System.EventArgs e)
		{
			// Unlimited is checked after depth is set, so its handler writes "100" again and
			// disables depth.
			depth.Text = "100";
			enddepth.Text = "4";
			Zevok.Checked = false;
			ZevokPercent.Text = "0";
			Unlimited.Checked = true;
			groupCalculation.Enabled = false;
		}

		private void UserSelect_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only this option re-enables manual editing of the calculation group.
			groupCalculation.Enabled = true;
		}

		private void AutoSv_CheckedChanged(object sender, System.EventArgs e)
		{

		}
	}

	/// <summary>
	/// A pair of public integer coordinates; being a struct, it is copied on assignment.
	/// </summary>
	struct Position
	{
		public int x,y;
	}
}
