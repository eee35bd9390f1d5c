/*
 * Runs an 8x8 board game in which a human plays a computer opponent held in a Turn object, with
 * board drawing, move checking and a move history. Mouse clicks pick a piece and a target cell. A
 * valid move is encoded as one base-9 number and applied by DoTurn, and then the board is copied
 * into the Turn object and its calculation is started. Three timers then poll that object: one
 * shows progress, and the other two play its best move and hand the turn back to the human. The
 * live board is layer 1 of desk, and the undo layers hold board snapshots. The move list box is
 * also the game record that saving, loading and text export read and write.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Threading;

using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Media;

namespace corner {
	/// <summary>
	/// Main window
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form
	{

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Drawing surface for the whole form, created again on each RedrawArray call; DrawArrow
		/// draws on it, so it must run after a RedrawArray call.
		/// </summary>
		public Graphics gr;
		public GraphicsContainer gr_container;
		private int compside;
		/// <summary>
		/// Indices 1..8 are board cells and 0 and 9 are a border. Layer 1 is the live board (0
		/// empty, 1 or 2 for the side occupying the cell). Layer 0 holds the visited marks used by
		/// ValidateTurn.
		/// </summary>
		public int[,,] desk=new int[10,10,10];
		/// <summary>
		/// Loaded by relative name when the form is constructed, before MainForm_Load changes the
		/// current directory. Pairs by cell shade: 0/1 for side 1, 2/3 for side 2, 4/5 for empty
		/// cells.
		/// </summary>
		public Image[] img=new Image[6]{Image.FromFile("1.bmp",false), Image.FromFile("2.bmp",false), Image.FromFile("3.bmp",false), Image.FromFile("4.bmp",false), Image.FromFile("5.bmp",false), Image.FromFile("6.bmp",false)};
		private double ProgressValue;
		private bool youwin;
		private bool compwin;
		private bool stopgame;
		private int turncount;
		/// <summary>
		/// Side whose move it is; clicks are ignored unless it equals humanside.
		/// </summary>
		private int WhoThink;
		private Turn aiturn;
		private bool[] endspiele=new bool[3];
		/// <summary>
		/// 0 saves to a path under save and then becomes 1, 1 saves autosave.crs after each
		/// computer move, 2 turns autosave off.
		/// </summary>
		public int autosave;
		public bool Zevok;
		public int ZevokPercent;
		public string GamerName;
		public int GamerStrength;
		private bool[] possibleclosed=new bool[3];
		private int[,,] areaw=new int[10,10,3];
		private Position[,] lastpos=new Position[3,2];
		/// <summary>
		/// Index 0 is the selected own piece and index 1 the chosen target; an x of 0 means nothing
		/// is selected.
		/// </summary>
		private Position[] lightpos=new Position[2];
		/// <summary>
		/// -1 means no useful click, 0 means an own piece was clicked, 1 means an empty target was
		/// clicked while a piece was selected.
		/// </summary>
		private int mode=-1;
		/// <summary>
		/// Cells of the last move's path, drawn as arrows between consecutive entries; the list
		/// ends at the first entry whose x is -1.
		/// </summary>
		private Position[] LightPath=new Position[20];
		private int humanside=1;
		/// <summary>
		/// Snapshots of layer-1 board cells, one per layer 0..19; layer 0 starts as the opening
		/// position, and layer 20 stays zero so Redo can look one layer ahead.
		/// </summary>
		private int[,,] undo=new int[10,10,21];
		/// <summary>
		/// Index of the undo layer that matches the current board.
		/// </summary>
		private int undonum=0;
		private bool possible_redo=false;
		private System.DateTime t1;
		private System.TimeSpan t2;
		public int depth=5;
		public int enddepth=5;
		private int[] progresscoff=new int[10];
		private bool NoFindWinInEndspiele=false;
		private System.Windows.Forms.SaveFileDialog Savedlg;
		private System.Windows.Forms.OpenFileDialog Opendlg;
		/// <summary>
		/// Passed to each new Turn object; ShowSettings derives it from the memory field in the
		/// settings dialog.
		/// </summary>
		public int PosLimit=1000000;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuStart;
		private System.Windows.Forms.MenuItem menuItem3;
		public System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.ListBox listBox2;
		private System.Windows.Forms.Button Undobutton;
		private System.Windows.Forms.Button Redobutton;
		private System.Windows.Forms.MenuItem menuSave;
		private System.Windows.Forms.MenuItem menuLoad;
		private System.Windows.Forms.MenuItem menuAbout;
		private System.Windows.Forms.MenuItem menuSettings;
		private System.Windows.Forms.MenuItem menuStartWhite;
		private System.Windows.Forms.MenuItem menuStartBlack;
		private System.Windows.Forms.Label ProgressLabel;
		private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Timer ThreadTimer;
		private System.Windows.Forms.Timer ProgressTimer;
		private System.Windows.Forms.Timer StopTimer;
		private System.Windows.Forms.Label Infolabel;
		private System.Windows.Forms.MenuItem menuSaveAsText;
		private System.Windows.Forms.MenuItem menuStartOne;
		private System.Windows.Forms.MenuItem menuExit;
		/// <summary>
		/// The file dialogs are created once and reused, so SaveGame and menuLoad_Click set their
		/// directory and filter before each use.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();
			Savedlg=new SaveFileDialog();
			Opendlg=new OpenFileDialog();
			
		}

		/// <summary>
		/// Stops any running calculation before the form's components are released.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (!aiturn.Stopped) aiturn.StopCalculation();
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Main entry point
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Main is marked STAThread because Windows Forms and its common file dialogs run on a
			// single-threaded apartment.
			Application.Run(new MainForm());
		}

		/// <summary>
		/// Human plays side 1 and moves first by default; the Turn object must exist before
		/// NewGame, which calls StopCalculation on it.
		/// </summary>
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			humanside=1;
			compside=2;
			this.WhoThink=1;
			aiturn=new Turn(this.PosLimit);
			this.NewGame(false);
			this.ProgressLabel.Visible=true;
			this.autosave=2;
			this.GamerName="Неизвестный игрок";
			this.GamerStrength=2;
			// From here on, relative file names resolve inside the save folder, including
			// autosave.crs.
			System.IO.Directory.SetCurrentDirectory(".\\save\\"); //saves need current directory from program
		}

		private void MainForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			RedrawArray();
		}
		/// <summary>
		/// Maps a column 1..8 to a letter for move notation; rows are printed as 9-y, so y=1 (the
		/// top row) reads as 8. Any other value gives an empty string.
		/// </summary>
		private string Letter_ChessNumber(int n)
		{
			switch (n) {
				case 1: return("a");
				case 2: return "b";
				case 3: return "c";
				case 4: return "d";
				case 5: return "e";
				case 6: return "f";
				case 7: return "g";
				case 8: return "h";
				default: return "";
				}
			}
		/// <summary>
		/// Zeroes one layer of desk, border cells included; layer 0 must be cleared before each
		/// ValidateTurn search.
		/// </summary>
		private void EraseArray(int rank)
		{
			for (int a=0;a<=9;a++)
			   for (int b=0;b<=9;b++)
			     desk[a,b,rank]=0;
		}
		

		/// <summary>
		/// Depth-first search for a chain of jumps from (x1,y1) to (x2,y2) on layer v_desk. Each
		/// jump moves two cells straight over an occupied cell onto an empty one. Layer 0 marks
		/// cells already expanded so the search cannot loop, which means the caller must clear
		/// layer 0 first. Example: from (3,3) to (3,7) with (3,4) and (3,6) occupied and (3,5)
		/// empty, the search jumps to (3,5) and then to (3,7).
		/// </summary>
		private bool ValidateTurn(int x1, int y1, int x2, int y2, int v_desk)
		{
			int distance=Math.Abs(x2-x1)+Math.Abs(y2-y1);
			// A target exactly two cells away in a straight line is accepted at once if the cell
			// between is occupied. The empty target is checked by the caller, which only gets here
			// with an empty clicked cell.
			if (distance==2)
			   {
				if ((x2-x1==-2) && (desk[x1-1,y1,v_desk]!=0)) 
				  return true;
				if ((x2-x1==2) && (desk[x1+1,y1,v_desk]!=0)) 
				  return true;
				if ((y2-y1==-2) && (desk[x1,y1-1,v_desk]!=0)) return true;
				if ((y2-y1==2) && (desk[x1,y1+1,v_desk]!=0)) return true;
				}
			else if ((x1==x2) && (y1==y2)) //Same position? 
				  return true;
			//mark the visited cell
			 
			  {
				// Each cell is expanded at most once per search; a marked cell falls through to
				// return false.
				if (desk[x1,y1,0]==0) 
				  {
				  desk[x1,y1,0]=1;
				  // The bounds 3 and 6 keep the landing cell inside 1..8; the same pattern repeats
				  // for up, right and down.
				  if ((x1>=3) && (desk[x1-1,y1,v_desk]!=0) && (desk[x1-2,y1,v_desk]==0))
					 {
					 if (this.ValidateTurn(x1-2,y1,x2,y2,v_desk)) 
						{
						return true;
						}      
					 }  //left
				  if ((y1>=3) && (desk[x1,y1-1,v_desk]!=0) && (desk[x1,y1-2,v_desk]==0)) 
					 {
					 if (this.ValidateTurn(x1,y1-2,x2,y2,v_desk)) 
						{
						return true;
						} 
					 } //top
				  if ((x1<=6) && (desk[x1+1,y1,v_desk]!=0) && (desk[x1+2,y1,v_desk]==0)) 
					 {
					 if (this.ValidateTurn(x1+2,y1,x2,y2,v_desk))
						{
						return true;
						} 
					 } //right
				  if ((y1<=6) && (desk[x1,y1+1,v_desk]!=0) && (desk[x1,y1+2,v_desk]==0)) 
					 {
					 if (this.ValidateTurn(x1,y1+2,x2,y2,v_desk)) 
						{
						return true;
						}  
					 } //doun
				  }
				}
			return false;
		}

		/// <summary>
		/// Resets the board, undo history, move list and flags for a fresh game. With OneMode set,
		/// only the computer's pieces are placed. The running calculation and all three timers are
		/// stopped first so no pending move lands on the new board.
		/// </summary>
		private void NewGame(bool OneMode)
		{
			int a=0;
			int b,c;
			aiturn.StopCalculation(); //прежний просчет больше не нужен
			ProgressTimer.Enabled=false;
			ThreadTimer.Enabled=false;
			StopTimer.Enabled=false;
			//Erase array.
			for (;a<=9;a++)
			   for (b=0;b<=9;b++)
			      {
			      undo[a,b,0]=0;
			      for (c=0;c<=9;c++)
				     desk[a,b,c]=0;
			      }
			//Now new position.
			if ((!OneMode) || (compside==1))  
			  for (a=1;a<=4;a++) //Black.
			    for (b=1;b<=3;b++)
			    {
			    // Side 1 fills the 4x3 block at columns 1..4, rows 1..3, and that is also written
			    // to undo layer 0.
			    desk[a,b,1]=1;
			    undo[a,b,0]=1;
		    	}
			// Side 2 fills the 4x3 block at columns 5..8, rows 6..8.
			if ((!OneMode) || (compside==2))
			  for (a=5;a<=8;a++) //White.
			    for (b=6;b<=8;b++) 
			    {
			    desk[a,b,1]=2;
			    undo[a,b,0]=2;
			    }
			//Now other.
			for (a=0;a<=2;a++)
			  {
			  endspiele[a]=false;
			  possibleclosed[a]=false;
			  }
			// areaw gets a+b-2 for each cell, so (1,1) gets 0 and (8,8) gets 14.
			for (c=1;c<=2;c++)
			 for (a=1;a<=8;a++)
			   for (b=1;b<=8;b++)
			     areaw[a,b,c]=a+b-2;
			 for (a=1;a<=8;a++)
			   for (b=1;b<=8;b++)
			     for (c=1;c<=19;c++) undo[a,b,c]=0;
			undonum=0;
			listBox2.Items.Clear();
			listBox2.Items.Add("---Список ходов---");
			youwin=false;
			compwin=false;
			stopgame=false;
			turncount=0;
			lightpos[0].x=0;
			lightpos[0].y=0;
			lightpos[1].x=0;
			lightpos[1].y=0;
			// An x of -1 in the first entry clears any arrows from the previous game.
			LightPath[0].x=-1;
			RedrawArray();
			WhoThink=humanside;
			// These limits are pushed into the Turn object; ShowSettings copies depth and enddepth
			// into any Turn object it creates.
			enddepth=4;
			depth=100;
			aiturn.enddepth=enddepth;
			aiturn.depth_limit=depth;
			aiturn.OneMode=OneMode;
			aiturn.endspiele[1]=false;
			aiturn.endspiele[2]=false;
		}

		/// <summary>
		/// Draws every board cell from layer 1 of desk, the ring around a selected piece, and then
		/// the arrows of the last move. Cell (a,b) has its top-left corner at 30+64*(a-1),
		/// 30+64*(b-1).
		/// </summary>
		private void RedrawArray()
		{
			gr=Graphics.FromHwnd(this.Handle);
			int a,b,c,f;
			Pen p=Pens.Red;
			int numpic=1;
			
			for (a=1;a<=8;a++)
			{
				// numpic flips once per column and once per cell, giving the checkerboard shading;
				// a column of eight cells flips it back to its start, so the extra flip at the
				// start of each column shifts the pattern by one.
				numpic=1-numpic;
				for (b=1;b<=8;b++)
				  {
				  switch (this.desk[a,b,1])
				    {
				    case 1: gr.DrawImage(this.img[numpic],30+64*(a-1),30+64*(b-1));break;
				    case 2: gr.DrawImage(this.img[2+numpic],30+64*(a-1),30+64*(b-1));break;
				    default: gr.DrawImage(this.img[4+numpic],30+64*(a-1),30+64*(b-1));break;
				    }
				  // The selected piece gets six nested ellipses, each 1 px further inside and 2 px
				  // smaller than the last.
				  if ((a==this.lightpos[0].x) && (b==this.lightpos[0].y))
				     for (c=0;c<=5;c++) 
			            gr.DrawEllipse(p,30+64*(a-1)+c,30+64*(b-1)+c,63-c*2,63-c*2);
				  numpic=1-numpic;	  
				  }
			}
			// Finds the first -1 terminator; f entries give f-1 arrows between square centres at
			// 62+64*(x-1), which is 30 plus half of 64.
			f=-1;
			while (LightPath[++f].x!=-1) {}
			if (f>19) return;
			for (a=0;a<=f-2;a++)
				this.DrawArrow(62+64*(LightPath[a].x-1),62+64*(LightPath[a].y-1),
					           62+64*(LightPath[a+1].x-1),62+64*(LightPath[a+1].y-1));
		}

		

		

		/// <summary>
		/// Draws a yellow, black-outlined arrow from (x1,y1) to (x2,y2): a thin shaft of half-width
		/// w, shortened by 3w at each end, and a small triangular head at the target end. It
		/// handles only horizontal or vertical segments, chosen by the sign of the x difference
		/// first; equal points draw nothing. It draws on gr, so RedrawArray must have set it.
		/// </summary>
		private void DrawArrow(int x1, int y1, int x2, int y2)
		{
			Pen p=new Pen(Color.Black);
			Point Dot1=new Point(x1,y1),Dot2=new Point(x2,y2),Dot3=new Point(0,0);
			Point[] cPoints={new Point(),new Point(),new Point(),new Point()};
			int w=3;
			// Leftward arrow; the other three branches mirror this one with the offsets turned for
			// their direction.
			if ((x2-x1)<0)
			   {
				Dot1.Y-=w;
				Dot2.Y+=w;
				Dot2.X+=w*3;
				Dot1.X-=w*3;
				cPoints[0]=Dot1;
				Dot3.X=Dot1.X;
				Dot3.Y=Dot1.Y+w*2;
				cPoints[1]=Dot3;
				cPoints[2]=Dot2;
				Dot3.X=Dot2.X;
				Dot3.Y=Dot2.Y-w*2;
				cPoints[3]=Dot3;
				//Count=4
				gr.FillClosedCurve(Brushes.Yellow,cPoints,FillMode.Alternate,0);
				gr.DrawClosedCurve(p,cPoints,0,FillMode.Alternate);
				// The second curve is the three-point arrowhead, built by stepping Dot3 by 3w from
				// one corner of the shaft's target end.
				Dot3.X=Dot2.X;
				Dot3.Y=Dot2.Y+w*2;
				cPoints[0]=Dot3;
				Dot3.X-=w*3;
				Dot3.Y-=w*3;
				cPoints[1]=Dot3;
				Dot3.X+=w*3;
				Dot3.Y-=w*3;
				cPoints[2]=Dot3;
				gr.FillClosedCurve(Brushes.Yellow,cPoints,FillMode.Alternate,0);
				gr.DrawClosedCurve(p,cPoints,0,FillMode.Alternate);
				return;
				}
			else if ((x2-x1)>0)
			   {
				Dot1.Y-=w;
				Dot2.Y+=w;
				Dot2.X-=w*3;
				Dot1.X+=w*3;
				cPoints[0]=Dot1;
				Dot3.X=Dot1.X;
				Dot3.Y=Dot1.Y+w*2;
				cPoints[1]=Dot3;
				cPoints[2]=Dot2;
				Dot3.X=Dot2.X;
				Dot3.Y=Dot2.Y-w*2;
				cPoints[3]=Dot3;
				//Count=4
				gr.FillClosedCurve(Brushes.Yellow,cPoints,FillMode.Alternate,0);
				gr.DrawClosedCurve(p,cPoints,0,FillMode.Alternate);
				Dot3.X=Dot2.X;
				Dot3.Y=Dot2.Y+w*2;
				cPoints[0]=Dot3;
				Dot3.X+=w*3;
				Dot3.Y-=w*3;
				cPoints[1]=Dot3;
				Dot3.X-=w*3;
				Dot3.Y-=w*3;
				cPoints[2]=Dot3;
				gr.FillClosedCurve(Brushes.Yellow,cPoints,FillMode.Alternate,0);
				gr.DrawClosedCurve(p,cPoints,0,FillMode.Alternate);
				return;
				}
			else if ((y2-y1)>0)
			   {
				Dot1.X-=w;
				Dot2.X+=w;
				Dot2.Y-=w*3;
				Dot1.Y+=w*3;
				cPoints[0]=Dot1;
				Dot3.X=Dot1.X+w*2;
				Dot3.Y=Dot1.Y;
				cPoints[1]=Dot3;
				cPoints[2]=Dot2;
				Dot3.X=Dot2.X-w*2;
				Dot3.Y=Dot2.Y;
				cPoints[3]=Dot3;
				//Count=4
				gr.FillClosedCurve(Brushes.Yellow,cPoints,FillMode.Alternate,0);
				gr.DrawClosedCurve(p,cPoints,0,FillMode.Alternate);
				Dot3.X=Dot2.X+w*2;
				Dot3.Y=Dot2.Y;
				cPoints[0]=Dot3;
				Dot3.X-=w*3;
				Dot3.Y+=w*3;
				cPoints[1]=Dot3;
				Dot3.X-=w*3;
				Dot3.Y-=w*3;
				cPoints[2]=Dot3;
				gr.FillClosedCurve(Brushes.Yellow,cPoints,FillMode.Alternate,0);
				gr.DrawClosedCurve(p,cPoints,0,FillMode.Alternate);
				return;
				}
			else if ((y2-y1)<0)
			   {
				Dot1.X-=w;
				Dot2.X+=w;
				Dot2.Y+=w*3;
				Dot1.Y-=w*3;
				cPoints[0]=Dot1;
				Dot3.X=Dot1.X+w*2;
				Dot3.Y=Dot1.Y;
				cPoints[1]=Dot3;
				cPoints[2]=Dot2;
				Dot3.X=Dot2.X-w*2;
				Dot3.Y=Dot2.Y;
				cPoints[3]=Dot3;
				//Count=4
				gr.FillClosedCurve(Brushes.Yellow,cPoints,FillMode.Alternate,0);
				gr.DrawClosedCurve(p,cPoints,0,FillMode.Alternate);
				Dot3.X=Dot2.X+w*2;
				Dot3.Y=Dot2.Y;
				cPoints[0]=Dot3;
				Dot3.X-=w*3;
				Dot3.Y-=w*3;
				cPoints[1]=Dot3;
				Dot3.X-=w*3;
				Dot3.Y+=w*3;
				cPoints[2]=Dot3;
				gr.FillClosedCurve(Brushes.Yellow,cPoints,FillMode.Alternate,0);
				gr.DrawClosedCurve(p,cPoints,0,FillMode.Alternate);
				return;
				}
			}

		/// <summary>
		/// Applies a move encoded as x1*729+y1*81+x2*9+y2, updates the move list and saves an undo
		/// snapshot. Example: 1723 gives y2=4, then 191 gives x2=2, then 21 gives y1=3, then x1=2,
		/// so the move is (2,3) to (2,4), written "b6 - b5".
		/// </summary>
		private void DoTurn(long turn, int side)
		{
			int x1,x2,y1,y2;
			int turn1=(int) turn;
			y2=turn1 % 9;
			turn1-=y2;
			turn1/=9;
			x2=(turn1) % 9;
			turn1-=x2;
			turn1/=9;
			y1=(turn1) % 9;
			turn1-=y1;
			turn1/=9;
			x1=(turn1) % 9;
			// Side 1 opens a new numbered list line; a side-2 move is appended to the last line
			// after " <-> ". Each line therefore holds one round, except after a win, when every
			// move gets its own line.
			if ((side==1) || this.youwin || this.compwin)
			   this.listBox2.Items.Add((this.listBox2.Items.Count).ToString()+". "+this.Letter_ChessNumber(x1)+System.Convert.ToString(9-y1)+" - "+
				                      this.Letter_ChessNumber(x2)+System.Convert.ToString(9-y2));
			else
			   {
			   string text=this.listBox2.Items[this.listBox2.Items.Count-1].ToString();
			   this.listBox2.Items.RemoveAt(this.listBox2.Items.Count-1);
			   this.listBox2.Items.Add(text+" <-> "+this.Letter_ChessNumber(x1)+System.Convert.ToString(9-y1)+" - "+
				                      this.Letter_ChessNumber(x2)+System.Convert.ToString(9-y2));
			   }
			// Only layer 1 changes; the start cell is emptied before the target is filled.
			this.desk[x1,y1,1]=0;
			this.desk[x2,y2,1]=side;
			// A new human move discards any redo possibility.
			if ((side==this.humanside)) this.possible_redo=false;
			// Snapshots are taken after computer moves, or after any move once the computer alone
			// has won. One undo step therefore spans a human move and the reply.
			if ((side!=this.humanside) || ((!this.youwin) && (this.compwin)))
			   {  
			   int a,b,c; 
			   if (this.undonum<19) 
			     this.undonum++;
			   else
			     {
			     // When 19 snapshots are in use, every layer shifts down by one, dropping the
			     // oldest, and the new snapshot goes to layer 19.
			     for (c=1;c<=19;c++)
			       for (a=1;a<=8;a++)
			         for (b=1;b<=8;b++) this.undo[a,b,c-1]=this.undo[a,b,c];
			     this.undonum=19;
			     }
			   for (a=1;a<=8;a++)
			     for (b=1;b<=8;b++)
			       this.undo[a,b,this.undonum]=this.desk[a,b,1];
			   }
			// OnPaint with null raises the Paint event, whose handlers ignore the arguments and
			// redraw the whole board.
			this.OnPaint (null);
			}

		private void menuExit_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}

		/// <summary>
		/// Handles a click on the board: the first click picks an own piece and the second picks an
		/// empty target. A valid move is then played and the computer's calculation is started.
		/// Clicks are ignored while the game is stopped or while the computer is to move.
		/// </summary>
		private void ChessDesk_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ((this.stopgame) || (this.WhoThink!=this.humanside) || (e.Button != MouseButtons.Left)) return;
			// Converts pixels to cells: cell = (pixel-30)/64+1, so x=100 gives column 2; anything
			// outside 1..8 is ignored.
			if ((((e.X - 30) / 64 + 1 <= 0) || ((e.X - 30) / 64 + 1 >= 9) ||
				((e.Y - 30) / 64 + 1 <= 0) || ((e.Y - 30) / 64 + 1 >= 9))) return;
			if (this.desk[(e.X - 30) / 64 + 1,(e.Y - 30) / 64 + 1,1]==this.humanside)
			   this.mode=0;
			else
			   if ((this.desk[(e.X - 30) / 64 + 1,(e.Y - 30) / 64 + 1,1]==0) && (this.lightpos[0].x!=0))
			     this.mode=1;
			   else
			     this.mode=-1;
			// Stores the selection only for clicks strictly inside the 512-pixel board area.
			if ((e.X>30) && (e.Y>30) && (e.X<30+64*8) && (e.Y<30+64*8) && (mode!=-1))   
			    {
			    this.lightpos[this.mode].x = (e.X-30) / 64+1;
			    this.lightpos[this.mode].y = (e.Y-30) / 64+1;
			    }
			this.OnPaint(null);
			
			if (this.mode==1) // Turn #2
			  {
			  this.listBox1.Items.Clear();
			  bool right=false;
			  int x1=this.lightpos[0].x;
			  int y1=this.lightpos[0].y;
			  int x2=lightpos[1].x;
			  int y2=lightpos[1].y;
			  // A single step to an adjacent empty cell is always legal.
			  if ((Math.Abs(x2-x1)+Math.Abs(y2-y1)==1) && (this.desk[x2,y2,1]==0))
				right=true;
			  else
			    {
				// Every jump moves two cells along one axis, so a jump-chain target must differ by
				// an even amount on both axes.
				if ((Math.Abs(x2-x1) % 2==0) && (Math.Abs(y2-y1) % 2==0))
				  {
				  EraseArray(0);
				  if (ValidateTurn(x1,y1,x2,y2,1))
				    right=true;
				  else
					System.Windows.Forms.MessageBox.Show("Нельзя так ходить!");
				  }
				else 
					System.Windows.Forms.MessageBox.Show("Нельзя так ходить!");
				}
			  if (right)
			  {
				// Marks the Turn object as stopped before the human move is applied.
				this.aiturn.Stopped=true; //Stop thinking if it's thinking.
				// Encodes the move for DoTurn; for example (2,3) to (2,4) becomes 2*729+3*81+2*9+4
				// = 1723.
				this.DoTurn(lightpos[0].x*729+lightpos[0].y*81+lightpos[1].x*9+lightpos[1].y,humanside);
					
				// The win check here runs only after a side-2 move, so both sides have made the
				// same number of moves when it is checked.
				if (this.humanside==2) 
					this.IsWin();
				if (this.youwin) return;
				this.ProgressLabel.Visible=true;
				this.Update();
				// If the computer has already won, the human keeps moving alone and no calculation
				// is started.
				if (!this.compwin)
				{
				this.WhoThink=this.compside;
				this.t1=System.DateTime.Now;	
				// The search receives a fresh copy of the board in a 10x10 array, so it never
				// touches desk.
				this.aiturn.SetParams(this.compside,this.WhoThink,this.depth);
					
				int a,b,c;
				int[,] ar=new int[10,10];
				for (a=1;a<=8;a++)
				  for (b=1;b<=8;b++) 
					  ar[a,b]=this.desk[a,b,1];
				this.aiturn.SetStartPosition(ar);
				for (c=0;c<=19;c++)
				 {
				 this.aiturn.BestTurnPath[c].x=0; 
				 this.aiturn.BestTurnPath[c].y=0;
				 }
				this.aiturn.BestTurnPath[0].x=x1;
				this.aiturn.BestTurnPath[0].y=y1;
				int distance=Math.Abs(this.lightpos[0].x-this.lightpos[1].x)+Math.Abs(this.lightpos[0].y-this.lightpos[1].y);
				// A one-step move needs only the start and end cells in LightPath. A jump chain is
				// rebuilt by SelectTurnPath on the Turn object, and its path array is then used
				// directly as LightPath.
				if (distance==1)
				{
				this.LightPath[1].x=this.lightpos[1].x;
				LightPath[1].y=lightpos[1].y;
				LightPath[2].x=-1;
				}
				else 
				{
				this.aiturn.EraseArray();
				this.aiturn.SelectTurnPath(lightpos[0].x,lightpos[0].y,lightpos[1].x,lightpos[1].y,0,0);
				this.LightPath=this.aiturn.BestTurnPath;
				}
				this.lightpos[0].x=0;
				this.lightpos[0].y=0;
				this.lightpos[1].x=0;
				this.lightpos[1].y=0;
				this.OnPaint(null);
				// The timers now poll the running calculation and apply its move when it is done.
				this.aiturn.StartCalculation();
				this.ProgressTimer.Enabled=true;
				this.ThreadTimer.Enabled=true;
				this.StopTimer.Enabled=true;
				
				}
				this.Update();
				this.lightpos[0].x=0;
				this.lightpos[0].y=0;
				this.lightpos[1].x=0;
				this.lightpos[1].y=0;
				this.mode=-1;
				// After the computer has won, each extra human move is counted for the final
				// message.
				if ((!this.youwin) && (this.compwin)) 
				  {
				  this.turncount++;
				  this.IsWin();
				  }
				} // if right (x,y)
			}
		}
		/// <summary>
		/// Decides whether either side has filled a corner and shows the matching message. Nothing
		/// is checked until the Turn object flags the endgame for the computer's side. youwin and
		/// compwin are set at most once, and comparing them with their earlier values picks whether
		/// this is a first win, a draw, or the end of a game finished alone.
		/// </summary>
		private void IsWin()
		{
			if (!aiturn.endspiele[compside]) return;
			int a,b;
			// who1 is true when side 1 occupies all 12 cells of the columns 5..8, rows 6..8
			// corner, or failing that all 12 of the opposite corner; who2 is the same test for
			// side 2.
			bool who1=true;
			for (a=5;a<=8;a++)
			{
			for (b=6;b<=8;b++)
			    if (desk[a,b,1]!=1) 
					{
					who1=false;
					break;
					}
			}
			if (!who1) 
				{
				who1=true;
				for (a=1;a<=4;a++)
					for (b=1;b<=3;b++)
						if (desk[a,b,1]!=1) 
							{
							who1=false;
							break;
							}
				}
			bool who2=true;
			for (a=5;a<=8;a++)
				{
				for (b=6;b<=8;b++)
				 if (desk[a,b,1]!=2) 
					{
					who2=false;
					break;
					}
				}
			if (!who2) 
				{
				who2=true;
				for (a=1;a<=4;a++)
					for (b=1;b<=3;b++)
						if (desk[a,b,1]!=2) 
							{
							who2=false;
							break;
							}
				}
			// The earlier values decide which message applies, so only a change in the flags
			// produces a message.
			bool ywin=youwin;
			bool cwin=compwin;
			if (((who1) && (compside==1)) || ((who2) && (compside==2))) compwin=true;
			if (((who1) && (humanside==1)) || ((who2) && (humanside==2))) youwin=true;
			if ((!ywin) && (!cwin))
			  {
			  if (youwin && compwin)
			    {
			    MessageBox.Show("Ничья!");
			    stopgame=true;
			    }
			  else if (youwin) 
			    {
			    MessageBox.Show("Вы выиграли! Не может быть! Надо увеличить сложность!");
			    stopgame=true;
			    // After a human win, play stops for the human, and the timer lets the computer
			    // play on alone so its move count can be reported.
			    timer.Enabled=true;
			    }
			  else if (compwin) 
			    MessageBox.Show("Мой алгоритм безупречен... Или вы поставили слишком маленький уровень сложности!");
			  }
			else if (ywin && !cwin)
			  {
			  // The computer has now also finished, turncount moves after the human.
			  if (compwin) 
			    {
			    MessageBox.Show("Черт! Как я облажался! И насколько ходов - "+turncount.ToString()+"Пожалуй, надо увеличить глубину просчета ;)");
			    stopgame=true;
			    timer.Enabled=false;
			    }
			  }
			else if (!ywin && cwin && youwin)
			  {
			  // The human finished turncount moves after the computer.
			  MessageBox.Show("Ну наконец-то! "+turncount.ToString()+" ходов! По-моему, можно и лучше!"); 
			  stopgame=true;
			  }
		}

		
		/// <summary>
		/// Steps back one snapshot and drops the last move-list line, which usually holds a human
		/// move and the computer's reply. With the computer already having won, this works only
		/// while extra human moves have been counted.
		/// </summary>
		private void Undobutton_Click(object sender, System.EventArgs e)
		{
			if (!this.stopgame)
			 if (this.undonum>0)
				{
				if ((!this.compwin) || ((this.compwin) && (this.turncount>0)))
				  {//back is humanside
				  this.EraseArray(1);
				  // The board is restored from the layer below the current one.
				  this.undonum--;
				  for (int a=1;a<=8;a++)
					for (int b=1;b<=8;b++) 
					  this.desk[a,b,1]=this.undo[a,b,this.undonum];
				  this.possible_redo=true;                                  
				  this.listBox2.Items.RemoveAt(this.listBox2.Items.Count-1);
				  if ((!this.youwin) && (this.compwin)) this.turncount--;
				  this.OnPaint(null);
				  } //if back is humanside
				} //if
		}

		/// <summary>
		/// Steps forward one snapshot while a later one is known; redo stays possible only if the
		/// layer after the restored one has any piece, since unused layers are zero.
		/// </summary>
		private void Redobutton_Click(object sender, System.EventArgs e)
		{
			if ((!this.stopgame) && (this.undonum<19))
			 if (this.possible_redo)
				{
				this.possible_redo=false;
				this.EraseArray(1);
				this.undonum++;
				for (int a=1;a<=8;a++)
					for (int b=1;b<=8;b++)
						{
						this.desk[a,b,1]=this.undo[a,b,this.undonum];
						if (this.undo[a,b,this.undonum+1]!=0) 
						   this.possible_redo=true;
						}
				this.OnPaint(null);
				} 
		}
		/// <summary>
		/// Writes the game in binary: humanside, depth, enddepth, Zevok, ZevokPercent, GamerName,
		/// GamerStrength, the index of the last move-list line, every move-list line, then 64 board
		/// cells with the column as the outer loop. An empty fn asks the user for a path; otherwise
		/// fn is used as given. menuLoad_Click reads the fields back in the same order.
		/// </summary>
		private void SaveGame(string fn)
		{
			int a,b;
			string path;
			System.IO.FileStream fs;
			System.IO.BinaryWriter bwriter;
			if (fn=="")
			  {
			  Savedlg.InitialDirectory=".\\save";
			  Savedlg.FileName=this.GamerName+" "+System.DateTime.Now.Day.ToString()+"-"+System.DateTime.Now.Month.ToString()+"-"+System.DateTime.Now.Year.ToString()+".crs";
			  Savedlg.Filter="Сохраненные игры в Уголки (*.crs)|*.crs";
			  }
			if ((fn!="") || (Savedlg.ShowDialog()==DialogResult.OK))
			   {
			   if (fn!="") path=fn; else path=Savedlg.FileName;
			   fs=new System.IO.FileStream(path,System.IO.FileMode.Create);
			   bwriter=new System.IO.BinaryWriter(fs,Encoding.UTF8);
			   bwriter.Write(this.humanside);
			   bwriter.Write(this.depth);
			   bwriter.Write(this.enddepth);
			   bwriter.Write(this.Zevok);
			   bwriter.Write(this.ZevokPercent);
			   bwriter.Write(this.GamerName);
			   bwriter.Write(this.GamerStrength);
			   // The number stored is Count-1, so the reader loops from 0 to that value inclusive
			   // to read every line, header included.
			   bwriter.Write(this.listBox2.Items.Count-1);
			   for (a=0;a<=this.listBox2.Items.Count-1;a++)
			     {
			     bwriter.Write(this.listBox2.Items[a].ToString());
			     }
			   for (a=1;a<=8;a++)
			     for (b=1;b<=8;b++) 
			       bwriter.Write(this.desk[a,b,1]);
			   bwriter.Close();
			   fs.Close();
			   }
		}//proc
		private void menuSave_Click(object sender, System.EventArgs e)
		{
			this.SaveGame("");
		}

		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			About abt=new About();
			abt.ShowDialog(this);
		}
		/// <summary>
		/// Applies the settings dialog; a dialog closed any way other than OK changes nothing. A
		/// new Turn object replaces the old one, so the old search is stopped first, and the new
		/// one gets the mode, the endgame array, the limits and the Zevok settings. If the computer
		/// was thinking, the search restarts on the current board.
		/// </summary>
		private void ShowSettings()
		{
			settings frm=new settings(this);
			frm.ShowDialog(this);
			if (!frm.Cancel && frm.DialogResult==DialogResult.OK) //окно, закрытое крестиком, - как Отмена
			   {
			   // Memory figure minus 16, times 80,000; for example 116 gives 8,000,000.
			   PosLimit=(int.Parse(frm.MemLimit.Text)-16)*80*1000;
			   aiturn.StopCalculation(); //прежний просчет не должен идти дальше
			   Turn old=aiturn;
			   aiturn=new Turn(this.PosLimit);
			   aiturn.OneMode=old.OneMode;
			   // The endspiele array object itself is handed to the new Turn object.
			   aiturn.endspiele=old.endspiele;
			   if (frm.AutoSv.Checked) this.autosave=1;
			   else this.autosave=2;
			   this.aiturn.depth_limit=depth;
			   this.aiturn.enddepth=enddepth;
			   Zevok=frm.Zevok.Checked;
			   ZevokPercent=int.Parse(frm.ZevokPercent.Text);
			   GamerName=frm.NameBox.Text;
			   if (frm.GamerBad.Checked) GamerStrength=1;
			   else if (frm.GamerMid.Checked) GamerStrength=2;
			        else if (frm.GamerGood.Checked) GamerStrength=3;
				
			   aiturn.SetZevok(Zevok,ZevokPercent);
			   if (StopTimer.Enabled) //компьютер думал: просчет заново, с новыми настройками
			      {
			      aiturn.SetParams(compside,WhoThink,depth);
			      int[,] ar=new int[10,10];
			      for (int a=1;a<=8;a++)
			        for (int b=1;b<=8;b++)
			          ar[a,b]=desk[a,b,1];
			      aiturn.SetStartPosition(ar);
			      aiturn.StartCalculation();
			      }
			   }
		}
		private void menuSettings_Click(object sender, System.EventArgs e)
		{
			this.ShowSettings();
		}

		/// <summary>
		/// New game with the human on side 1, which moves first.
		/// </summary>
		private void menuStartWhite_Click(object sender, System.EventArgs e)
		{
			humanside=1;
			compside=2;
			WhoThink=1;
			NewGame(false);
			ShowSettings();
		}

		/// <summary>
		/// New game with the human on side 2; the computer, as side 1, starts calculating its first
		/// move at once.
		/// </summary>
		private void menuStartBlack_Click(object sender, System.EventArgs e)
		{
			humanside=2;
			compside=1;
			NewGame(false);
			ShowSettings();
			ProgressLabel.Visible=true;
			Update();
			WhoThink=compside;
			t1=System.DateTime.Now;
			aiturn.SetParams(compside,WhoThink,depth);
			int a,b;
			int[,] ar=new int[10,10];
			for (a=1;a<=8;a++)
				 for (b=1;b<=8;b++) 
					 ar[a,b]=desk[a,b,1];
			aiturn.SetStartPosition(ar);
			aiturn.StartCalculation();
			ProgressTimer.Enabled=true;
			ThreadTimer.Enabled=true;
			StopTimer.Enabled=true;
			Update();
		}

		/// <summary>
		/// One-side mode: only the computer's side-1 pieces are placed, and the timer drives the
		/// computer through moves alone.
		/// </summary>
		private void menuStartOne_Click(object sender, System.EventArgs e)
		{
			humanside=2;
			compside=1; //ходы стороны 1 получают свою строку в списке
			NewGame(true);
			timer.Enabled=true;
		}

		/// <summary>
		/// Loads a game written by SaveGame after stopping any calculation and timers. It restores
		/// settings, the move list and the board, resets win state and selection, and starts a new
		/// undo history from the loaded position. The human is to move after loading.
		/// </summary>
		private void menuLoad_Click(object sender, System.EventArgs e)
		{
			Opendlg.InitialDirectory=".\\save";
			  Opendlg.FileName="*.crs";
			  Opendlg.Filter="Сохраненные игры в Уголки (*.crs)|*.crs";
			if (Opendlg.ShowDialog()==DialogResult.OK)
			      {
					int a,b,c;
					aiturn.StopCalculation(); //прежний просчет больше не нужен
					ProgressTimer.Enabled=false;
					ThreadTimer.Enabled=false;
					StopTimer.Enabled=false;
					System.IO.FileStream fs=new System.IO.FileStream(Opendlg.FileName,System.IO.FileMode.Open);
					System.IO.BinaryReader breader=new System.IO.BinaryReader(fs,Encoding.UTF8);
					this.humanside=breader.ReadInt32();
					// compside is not stored and is derived as the other side.
					compside = (humanside == 1) ? 2 : 1;
					this.WhoThink=humanside;
					this.depth=breader.ReadInt32();
					this.enddepth=breader.ReadInt32();
					this.Zevok=breader.ReadBoolean();
					this.ZevokPercent=breader.ReadInt32();
					this.GamerName=breader.ReadString();
					this.GamerStrength=breader.ReadInt32();
					// c is the index of the last move-list line, so c+1 strings follow.
					c = breader.ReadInt32();
					this.listBox2.Items.Clear();
					for (a=0;a<=c;a++)
						this.listBox2.Items.Add(breader.ReadString());
					for (a=1;a<=8;a++)
					 for (b=1;b<=8;b++) desk[a,b,1]=breader.ReadInt32();
					breader.Close();
					fs.Close();
					youwin=false;
					compwin=false;
					stopgame=false;
					turncount=0;
					lightpos[0].x=0;
					lightpos[0].y=0;
					lightpos[1].x=0;
					lightpos[1].y=0;
					LightPath[0].x=-1;
					RedrawArray();
					aiturn.endspiele[1]=false;
					aiturn.endspiele[2]=false;
					// All undo layers are cleared, so Redo finds nothing ahead, and layer 0
					// becomes the loaded board.
					for (a=1;a<=8;a++)
					 for (b=1;b<=8;b++)
					  for (c=0;c<=19;c++) undo[a,b,c]=0; //erase undo array
					for (a=1;a<=8;a++)
					  for(b=1;b<=8;b++)
					      undo[a,b,0]=desk[a,b,1];
					undonum=0;
				  }
		}
		/// <summary>
		/// While the computer plays alone (after a human win, or in one-side mode), each tick
		/// checks for a finished move and, if the computer has not yet won, counts a move and
		/// starts the next calculation. Applying each move is left to the other timers.
		/// </summary>
		private void timer_Tick(object sender, System.EventArgs e)
		{
				if (((youwin) && (!compwin)) || this.aiturn.OneMode)
					{
					t1=System.DateTime.Now;
					if ((this.aiturn.Stopped))
					{
					this.IsWin();
					if (this.compwin) { this.timer.Enabled=false; return; }
					this.turncount++;
					this.WhoThink=compside;
					aiturn.SetParams(compside,WhoThink,depth);
					int a,b;
					int[,] ar=new int[10,10];
					for (a=1;a<=8;a++)
					  for (b=1;b<=8;b++) 
							ar[a,b]=desk[a,b,1];
					aiturn.SetStartPosition(ar);
					aiturn.StartCalculation();
					this.ProgressTimer.Enabled=true;
					this.ThreadTimer.Enabled=true;
					this.StopTimer.Enabled=true;
					}
				this.IsWin();
				}
		}

		private void MainForm_Activated(object sender, System.EventArgs e)
		{
			this.OnPaint(null);
		}

		private void ChessDesk_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			RedrawArray();
		}

		/// <summary>
		/// Whenever it fires, this timer ends the search, plays its best move for the computer and
		/// gives the turn back to the human. It also lists the candidate moves.
		/// </summary>
		private void ThreadTimer_Tick(object sender, System.EventArgs e)
		{
			this.aiturn.StopCalculation();
			this.DoTurn(this.aiturn.ReturnBestTurn(),this.compside);
			this.ProgressTimer.Enabled=false;
			this.ThreadTimer.Enabled=false;
			this.StopTimer.Enabled=false;
			this.WhoThink=this.humanside;
			int size;
			// best[0,0] is the number of rows; each row holds an encoded move in column 0, decoded
			// by ReConvert8, and a value in column 2.
			int[,] best=this.aiturn.ReturnTree(1);
			this.ProgressLabel.Text=this.aiturn.depth.ToString();
			this.listBox1.Items.Clear();
			            for (size=1;size<=best[0,0];size++)
			              {
			              int x1,y1,x2,y2;
			              this.aiturn.ReConvert8(out x1,out y1,out x2,out y2,best[size,0]);
						  this.listBox1.Items.Add(this.Letter_ChessNumber(x1)+"-"+Convert.ToString(9-y1)+" "+
							                     this.Letter_ChessNumber(x2)+"-"+Convert.ToString(9-y2)+"  "+
							                     best[size,2].ToString());
			              }
			this.Update();
		}

		/// <summary>
		/// Shows the search depth and the percentage of progress over progresstotal, and refreshes
		/// the candidate list without stopping the search.
		/// </summary>
		private void ProgressTimer_Tick(object sender, System.EventArgs e)
		{
			int size;
			int[,] best=this.aiturn.ReturnTree(1);
			this.ProgressLabel.Text=this.aiturn.depth.ToString()+"/"+Convert.ToString(Math.Floor(this.aiturn.progress/this.aiturn.progresstotal*100))+"%";
			this.listBox1.Items.Clear();
			            for (size=1;size<=best[0,0];size++)
			              {
			              int x1,y1,x2,y2;
			              this.aiturn.ReConvert8(out x1,out y1,out x2,out y2,best[size,0]);
						  this.listBox1.Items.Add(this.Letter_ChessNumber(x1)+"-"+Convert.ToString(9-y1)+" "+
							  this.Letter_ChessNumber(x2)+"-"+Convert.ToString(9-y2)+"  "+
							 best[size,2].ToString());
			              }
			this.Update();
		}
		/// <summary>
		/// Polls the Turn object. Once it reports stopped, this plays the best move, draws its path
		/// and resets the timers and selection. It then shows the positions count and time used,
		/// autosaves and checks for a win. While the search runs, undo and redo are hidden.
		/// </summary>
		private void StopTimer_Tick(object sender, System.EventArgs e)
		{
			if (this.aiturn.Stopped)
			   {
			   this.aiturn.StopCalculation(); //if some problem with multitreading I can get stopping from stoptimer
			   this.DoTurn(aiturn.ReturnBestTurn(),compside);
			   int i,j,size;
			   int[,] ar=new int[10,10];
			   for (i=1;i<=8;i++)
				 for (j=1;j<=8;j++) 
					 ar[i,j]=this.desk[i,j,1];
			   // The board after the move is sent to the Turn object so SelectTurnPath can trace
			   // the computer's path for the arrows.
			   this.aiturn.SetStartPosition(ar);
			   int x1,y1,x2,y2;
			   this.aiturn.ReConvert8(out x1,out y1,out x2,out y2, aiturn.ReturnBestTurn());
			   for (size=0;size<=19;size++)
				 {
				 this.aiturn.BestTurnPath[size].x=0; 
				 this.aiturn.BestTurnPath[size].y=0;
				 }
			   this.aiturn.BestTurnPath[0].x=x1;
			   this.aiturn.BestTurnPath[0].y=y1;
			   int distance=Math.Abs(x2-x1)+Math.Abs(y2-y1);
			   if (distance==1)
				 {
				 LightPath[1].x=x2;
				 LightPath[1].y=y2;
				 LightPath[2].x=-1;
				 }
			   else 
				 {
				 this.aiturn.EraseArray();
				 this.aiturn.SelectTurnPath(x1,y1,x2,y2,0,0);
				 this.LightPath=aiturn.BestTurnPath;
				 }
			   this.lightpos[0].x=0;
			   this.lightpos[0].y=0;
			   this.lightpos[1].x=0;
			   this.lightpos[1].y=0;
			   this.OnPaint(null);
			   this.ProgressTimer.Enabled=false;
			   this.ThreadTimer.Enabled=false;
			   this.StopTimer.Enabled=false;
			   this.ProgressLabel.Text=Convert.ToString(aiturn.WriteIndex/1000)+  "k позиций";
			   this.WhoThink=humanside;
			   int[,] best=this.aiturn.ReturnTree(1);
			   this.listBox1.Items.Clear();
			   for (size=1;size<=best[0,0];size++)
			     {
				  this.aiturn.ReConvert8(out x1,out y1,out x2,out y2,best[size,0]);
				  this.listBox1.Items.Add(this.Letter_ChessNumber(x1)+"-"+Convert.ToString(9-y1)+" "+
					                              this.Letter_ChessNumber(x2)+"-"+Convert.ToString(9-y2)+"  "+
					                              best[size,2].ToString());
			      }
			   this.Undobutton.Visible=true;
			   this.Redobutton.Visible=true;
			   // Time since the calculation started, as m:ss.mmm; for example 5 s 7 ms shows
			   // 0:05.007.
			   this.t2=System.DateTime.Now-this.t1;
				this.Infolabel.Text=t2.Minutes.ToString()+":"+((t2.Seconds.ToString().Length==1)?"0":(null))+t2.Seconds.ToString()+"."+
					((t2.Milliseconds.ToString().Length==1)?("00"):((t2.Milliseconds.ToString().Length==2)?"0":(null)))+t2.Milliseconds.ToString();
			   if (this.autosave==0) 
			      { this.SaveGame(".\\save\\autosave.crs"); this.autosave=1; }
			   else if (this.autosave==1) 
			       this.SaveGame("autosave.crs");
			   // The win check runs only after a side-2 move, as in the human branch.
			   if ((this.compside==2)) this.IsWin();
			   }//if stopped
			else
			   {
				// Hidden while the search runs, so the board cannot be rolled back under it.
				this.Undobutton.Visible=false;
				this.Redobutton.Visible=false;
			   if ((this.aiturn.endspiele[compside]))
				 this.Infolabel.Text="Просчет эндшпиля...";
			   else  
				 this.Infolabel.Text="Просчет хода...";
			   }
		}

		/// <summary>
		/// Exports the game as plain text: a header, date, who played whom, the self-assessed
		/// strength, every move-list line, and then the number of lines after the header as the
		/// move count.
		/// </summary>
		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			this.Savedlg.InitialDirectory=".\\save";
			Savedlg.FileName=this.GamerName+" "+DateTime.Now.Day.ToString()+"-"+DateTime.Now.Month.ToString()+"-"+DateTime.Now.Year.ToString()+".txt";
			Savedlg.Filter="Партии в текстовом виде (*.txt)|*.txt";
			if (Savedlg.ShowDialog()==DialogResult.OK)
			{
			System.IO.FileStream fs=new System.IO.FileStream(Savedlg.FileName, System.IO.FileMode.Create);
			System.IO.BufferedStream bs=new System.IO.BufferedStream(fs);
			System.IO.StreamWriter sw=new System.IO.StreamWriter(bs);
			sw.WriteLine("--- Партия в уголки ---");
			sw.WriteLine("Записана: "+DateTime.Now.Day.ToString()+"-"+DateTime.Now.Month.ToString()+"-"+DateTime.Now.Year.ToString());
			if (this.humanside==1)
			  sw.WriteLine(this.GamerName+" против Алгоритма Уголки 1.4"); else sw.WriteLine("Алгоритм Уголки 1.4 против "+this.GamerName);
			switch (this.GamerStrength) {
				case 1: sw.WriteLine(this.GamerName+" считает, что играет плохо");break;
				case 2: sw.WriteLine(this.GamerName+" считает, что играет средне");break;
				case 3: sw.WriteLine(this.GamerName+" считает, что играет хорошо");break;
				}
			for (int a=0;a<=this.listBox2.Items.Count-1;a++)
			    sw.WriteLine(this.listBox2.Items[a].ToString());
			// Count-1 leaves out the header line.
			sw.Write(this.listBox2.Items.Count-1);
			sw.WriteLine(" ходов");
			sw.Close();
			}
		}
	}
}
