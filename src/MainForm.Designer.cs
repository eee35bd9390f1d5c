namespace corner {
	public partial class MainForm
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuStart = new System.Windows.Forms.MenuItem();
			this.menuStartWhite = new System.Windows.Forms.MenuItem();
			this.menuStartBlack = new System.Windows.Forms.MenuItem();
			this.menuStartOne = new System.Windows.Forms.MenuItem();
			this.menuSave = new System.Windows.Forms.MenuItem();
			this.menuLoad = new System.Windows.Forms.MenuItem();
			this.menuSaveAsText = new System.Windows.Forms.MenuItem();
			this.menuSettings = new System.Windows.Forms.MenuItem();
			this.menuExit = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuAbout = new System.Windows.Forms.MenuItem();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.listBox2 = new System.Windows.Forms.ListBox();
			this.Undobutton = new System.Windows.Forms.Button();
			this.Redobutton = new System.Windows.Forms.Button();
			this.ProgressLabel = new System.Windows.Forms.Label();
			this.Infolabel = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.ThreadTimer = new System.Windows.Forms.Timer(this.components);
			this.ProgressTimer = new System.Windows.Forms.Timer(this.components);
			this.StopTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItem1,
																					 this.menuItem3});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuStart,
																					  this.menuSave,
																					  this.menuLoad,
																					  this.menuSaveAsText,
																					  this.menuSettings,
																					  this.menuExit});
			this.menuItem1.Text = "Игра";
			// 
			// menuStart
			// 
			this.menuStart.Index = 0;
			this.menuStart.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuStartWhite,
																					  this.menuStartBlack,
																					  this.menuStartOne});
			this.menuStart.Text = "Новая игра";
			// 
			// menuStartWhite
			// 
			this.menuStartWhite.Index = 0;
			this.menuStartWhite.Text = "Вы ходите первым";
			this.menuStartWhite.Click += new System.EventHandler(this.menuStartWhite_Click);
			// 
			// menuStartBlack
			// 
			this.menuStartBlack.Index = 1;
			this.menuStartBlack.Text = "Компьютер ходит первым";
			this.menuStartBlack.Click += new System.EventHandler(this.menuStartBlack_Click);
			// 
			// menuStartOne
			// 
			this.menuStartOne.Index = 2;
			this.menuStartOne.Text = "Компьютер один";
			this.menuStartOne.Click += new System.EventHandler(this.menuStartOne_Click);
			// 
			// menuSave
			// 
			this.menuSave.Index = 1;
			this.menuSave.Text = "Сохранить...";
			this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
			// 
			// menuLoad
			// 
			this.menuLoad.Index = 2;
			this.menuLoad.Text = "Загрузить...";
			this.menuLoad.Click += new System.EventHandler(this.menuLoad_Click);
			// 
			// menuSaveAsText
			// 
			this.menuSaveAsText.Index = 3;
			this.menuSaveAsText.Text = "Сохранить как текст...";
			this.menuSaveAsText.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuSettings
			// 
			this.menuSettings.Index = 4;
			this.menuSettings.Text = "Настройки...";
			this.menuSettings.Click += new System.EventHandler(this.menuSettings_Click);
			// 
			// menuExit
			// 
			this.menuExit.Index = 5;
			this.menuExit.Text = "Выход";
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuAbout});
			this.menuItem3.Text = "Справка";
			// 
			// menuAbout
			// 
			this.menuAbout.Index = 0;
			this.menuAbout.Text = "О программе...";
			this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(560, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(224, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Варианты хода компьютера:";
			// 
			// listBox1
			// 
			this.listBox1.Location = new System.Drawing.Point(560, 30);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(224, 186);
			this.listBox1.TabIndex = 1;
			// 
			// listBox2
			// 
			this.listBox2.Location = new System.Drawing.Point(560, 232);
			this.listBox2.Name = "listBox2";
			this.listBox2.Size = new System.Drawing.Size(224, 238);
			this.listBox2.TabIndex = 2;
			// 
			// Undobutton
			// 
			this.Undobutton.Location = new System.Drawing.Point(560, 480);
			this.Undobutton.Name = "Undobutton";
			this.Undobutton.Size = new System.Drawing.Size(104, 24);
			this.Undobutton.TabIndex = 3;
			this.Undobutton.Text = "Отменить ход";
			this.Undobutton.Click += new System.EventHandler(this.Undobutton_Click);
			// 
			// Redobutton
			// 
			this.Redobutton.Location = new System.Drawing.Point(680, 480);
			this.Redobutton.Name = "Redobutton";
			this.Redobutton.Size = new System.Drawing.Size(104, 24);
			this.Redobutton.TabIndex = 4;
			this.Redobutton.Text = "Вернуть ход";
			this.Redobutton.Click += new System.EventHandler(this.Redobutton_Click);
			// 
			// ProgressLabel
			// 
			this.ProgressLabel.Location = new System.Drawing.Point(560, 512);
			this.ProgressLabel.Name = "ProgressLabel";
			this.ProgressLabel.Size = new System.Drawing.Size(224, 16);
			this.ProgressLabel.TabIndex = 5;
			// 
			// Infolabel
			// 
			this.Infolabel.Location = new System.Drawing.Point(560, 536);
			this.Infolabel.Name = "Infolabel";
			this.Infolabel.Size = new System.Drawing.Size(224, 16);
			this.Infolabel.TabIndex = 6;
			// 
			// timer
			// 
			this.timer.Interval = 1000;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// ThreadTimer
			// 
			this.ThreadTimer.Interval = 60000;
			this.ThreadTimer.Tick += new System.EventHandler(this.ThreadTimer_Tick);
			// 
			// ProgressTimer
			// 
			this.ProgressTimer.Interval = 500;
			this.ProgressTimer.Tick += new System.EventHandler(this.ProgressTimer_Tick);
			// 
			// StopTimer
			// 
			this.StopTimer.Interval = 100;
			this.StopTimer.Tick += new System.EventHandler(this.StopTimer_Tick);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(800, 572);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.Infolabel,
																		  this.ProgressLabel,
																		  this.Redobutton,
																		  this.Undobutton,
																		  this.listBox2,
																		  this.listBox1,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Menu = this.mainMenu;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Уголки";
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
			this.Activated += new System.EventHandler(this.MainForm_Activated);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ChessDesk_MouseDown);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
