/*
 * Searches for a move in a two-sided game on an 8x8 board, where pawns 1 and 2 move by single
 * orthogonal steps or by chains of orthogonal jumps toward the opposite corner. Board positions
 * live in Positions, indexed by position number and then x,y in 1..8. Candidate moves are packed
 * into one base-9 integer by Convert8. A flat tree of moves lives in TurnTree and TreeLevels. The
 * usual order is: construct, then SetParams/SetStartPosition, then StartCalculation.
 * StartCalculation resets the tree, checks for the endgame and runs Calculation on a new thread
 * that clears Stopped when it starts and sets it when it ends. v_desk is a shared visited grid for
 * ValidateTurn and SelectTurnPath and must be cleared before each top-level call.
 */
using System;

namespace corner
{
	partial class Turn
	{
		#region Переменные.
		// Максимальное количество учитываемых вариантов.
		private int			MaxVariants;
		// Узлы дерева. 
		// 1 - совершенный ход, не нулевой - куда совершен.
		// 2 - родительский ход.
		// 3 - оцененная позиция.	
		private int[,]		TurnTree;
		// Количество ходов в текущем уровне.
		private int[]		TreeLevels;
		private int			LevelCount;
		// Лучший найденный ход и его вес.
		private int			BestTurn;
		private int			BestTurnWeight;
		// Расположение шашек
		// 1, 2 - стороны, 0 - пусто.
		// [posnum,x,y] - Положение шашек
		private int[,,]		Positions;
		// [posnum] - Вес позиции pоложения
		private int[]		PositionsWeight;
		// Количество положений.
		private int			PositionsCount;

		// Какой фигурой мы играем.
		private int			myside;
		private int			opponentside;
		// Чей сейчас ход.
		private int			whoturn;
		// Пограничные значения отсечения обычные.
		private int[]		limitvalues;
		// Текущая глубина просчета.	
		public int			depth;
		/// <summary>
		/// Reset to 0 by StartCalculation; Calculation stops deepening once it exceeds
		/// MaxVariants/6.
		/// </summary>
		public int			WriteIndex;
		// Номер родительской ячейки в дереве.
		private int			CurrentParent;
		// Маркер, не просчитаны ли все уровни.
		private bool		NotComplete;
		// Номер линии заполенности врага, с которой мы снимаем шашки при правиле 13 ходов.
		private int			EndSpieleLine;
		/// <summary>
		/// Set by DetectEndSpiele to 12 minus the own pawns still short of the x+y=9 line; 10 or
		/// more makes BigValueSide maximise at every level.
		/// </summary>
		public int			EndSpieleLinePawns;
		// Маркер уже найденного заведомо сильного хода (выигрыш).
		private bool		DetectWin;
		// Выиграть в эндшпиле невозможно: защищаются идеально. (Под уровень 13 ходов).
		private bool		NoFindWinInEndspiele;

		// Признак "зацикленности игры".
		private int			LastTurn;


		// Поток
		private System.Threading.Thread th;
		/// <summary>
		/// Passed as both depth arguments to EndSpieleTurn when the endgame search is used.
		/// </summary>
		public int			enddepth;
		public double		progress;
		public double		progresstotal;
		/// <summary>
		/// Upper bound of Calculation's deepening loop, set by SetParams.
		/// </summary>
		public int			depth_limit;
		/// <summary>
		/// When true, BigValueSide maximises at every level instead of alternating.
		/// </summary>
		public bool			OneMode;
		// Зевок?
		private bool		Zevok;
		private int			ZevokPercent;




		/// <summary>
		/// With Zev true, PossibleTurns counts no good jumps, so it never narrows the move list to
		/// strong moves only.
		/// </summary>
		public void SetZevok(bool Zev, int ZevPercent)
		{
			Zevok=Zev;
			ZevokPercent=ZevPercent;
		}

		// массив проверочный целочисленный. Зачем инициализация? Неужели не 0 по умочанию?.. Мля..
		public void EraseArray()
		{
			int		i;
			int		j;
			
			// i<10-1 covers 1..8, the whole playing area, which is what ValidateTurn and
			// SelectTurnPath mark.
			for (i=1;i<10-1;i++)
			{
				for (j=1;j<10-1;j++)
				{
					v_desk[i,j]=0;
				}
			}
		}

		// Вернуть самый лучший ход.
		public int ReturnBestTurn()
		{
			return BestTurn;
		}

		// Вернуть самый лучший вес.
		public int ReturnBestTurnWeight()
		{
			return BestTurnWeight;
		}

		#endregion

		#region оценка позиции.
		// Вычислить вес расположения.
		private int PosWeight(int posnum, int x1, int y1, int x2, int y2)
		{
			// In the endgame only own pawns count, plus a corner bonus. Otherwise own pawn weights
			// minus the opponent's are summed. x1,y1,x2,y2 are the move that produced the
			// position.
			int weight=0;
			int x, y;
		
			if (endspiele[myside]==true)
			{
				for (x=1;x<=8;x++)
				{
					for (y=1;y<=8;y++)
					{
						if (Positions[posnum,x,y]==myside)
						{
							weight=weight+PawnWeight(x,y,myside);							
						}
					}
				}
				// Учитываем угловую часть.
				int	r=0;
				// r grows by 10 per pawn in the winning corner, so k pawns add 10+20+...+10k =
				// 5k(k+1); for example, 3 pawns give 60.
				int	ri=0;
				if (myside==1)
				{
					// 4 для каждой шашки до 4 и кроме диагонали.
					for (x=5;x<=8;x++)
					{
						for (y=6;y<=8;y++)
						{
							if (Positions[posnum,x,y]==myside)
							{
								ri++;
								r=r+10;
								weight=weight+r;
							}
						}
					}
				}
				else
				{
					for (x=1;x<=4;x++)
					{
						for (y=1;y<=3;y++)
						{
							if (Positions[posnum,x,y]==myside)
							{
								ri++;
								r=r+10;
								weight=weight+r;
							}
						}
					}
				}
				// All 12 corner cells filled, or 11 filled with the last move entering the corner
				// from outside, counts as a win: +5000, and DetectWin stops the deepening loop.
				if ((ri==12) || (ri==11 && WinningArea(x2,y2,myside) && !WinningArea(x1,y1,myside)))
				{
					weight=weight+5000;
					DetectWin=true;
					
				}
			}
			else
			{
				for (x=1;x<=8;x++)
				{
					for (y=1;y<=8;y++)
					{
						if (Positions[posnum,x,y]==myside)
						{
							weight=weight+PawnWeight(x,y,myside);							
						}
						else
							if (Positions[posnum,x,y]==opponentside)
							{
								weight=weight-PawnWeight(x,y,opponentside);
							}
					}
				}
			}
			return weight;
		}

		// Формат массива: x,y,сторона.
		private int [,,] areaw = new int[9+1,9+1,2+1];

	 
		private int PawnWeight(int x1, int y1, int side)
		{
			// Looks up areaw after mirroring side 2 to (9-x,9-y), so both sides score progress
			// toward their own far corner. In the middlegame areaw is (x+y)-2: (1,1)=0, (8,8)=14.
			int		weight=0;
			int x,y;
			x=x1;
			y=y1;


			if (side==2)
			{
				x=9-x;
				y=9-y;
			}

			// x+y-2  (1,1)=0, (8,1)=7, (1,8)=7, (8,8)= 14. 
			weight+=areaw[x,y,side];

			// Outside the endgame, edge cells near the two side corners are penalised (1 or 2), so
			// pawns are steered away from the far edges.
			if (endspiele[side]==false)
			{
				if (
					(x==6 && y==1) || 
					(x==7 && y==2) ||
					(x==8 && y==3) ||
					(x==1 && y==6) ||
					(x==2 && y==7) ||
					(x==3 && y==8)) 
					weight--;
			
				else if (
					(x==7 && y==1) || 
					(x==8 && y==2) ||
					(x==1 && y==7) ||
					(x==2 && y==8)) 
					weight=weight-2;

				else if (
					(x==8 && y==1) || 
					(x==1 && y==8))
					weight=weight-2;
			}

			return weight;
		}

		#endregion		

		#region Подготовка.
		// Установки агрументов и параметров.
		public void SetParams(int side, int WhoTurn, int d)
		{
			myside=side;
			if (myside==1) opponentside=2; else opponentside=1;
			whoturn=WhoTurn;
			depth_limit=d;
		}

		// Установка стартовой позиции.
		public void SetStartPosition(int[,] StartDesk)
		{
			// Only cells 1..8 are copied; the border cells 0 and 9 stay empty, so neighbour checks
			// at x±1 stay in bounds.
			for (var x=1;x<=8;x++)
				for (var y=1;y<=8;y++)
					this.Positions[0,x,y]=StartDesk[x,y];

			LastTurn=0;
		}

		#endregion

		#region Конструкторы.
		// Конструктор с максимальным количеством вариантов.
		public Turn(int MaxMem)
		{
			int		a,b,side;
			MaxVariants=MaxMem;
			TurnTree=new int[MaxVariants,3];
			// Ten slots per axis: position numbers 0..9 and coordinates 0..9, with the 0 and 9
			// border around the 1..8 board.
			Positions=new int[8+1+1,8+1+1,8+1+1];
			PositionsCount=0;
			// TreeLevels[level] is used as the last TurnTree row of that level, for example rows
			// 1..TreeLevels[1] in CalculateBlackList.
			TreeLevels=new int[99+1];
			TreeLevels[0]=0;
			LevelCount=0;
			// Row 0 is the root; a row whose column 0 is zero is treated as empty by ReturnTree's
			// scan.
			TurnTree[0,0]=0;  TurnTree[0,1]=0;

			// Веса.
			for (side=1;side<=2;side++)
				for (a=1;a<=8;a++)
					for (b=1;b<=8;b++)
						areaw[a,b,side]=(a+b)-2;

			WriteIndex=0;
			CurrentParent=0;
			depth=0;
			for (a=1;a<=2;a++)
			{
				endspiele[a]=false;
				// Reset to 3 here and again in DetectEndSpiele.
				nearendspiele[a]=3;
			}
			// Starts one past the last board line.
			EndSpieleLine=9;
			LastTurn=0;
		}	
	
		// Конструктор со стартовой позицией, стороной, пользователя и максимальным
		// количеством вариантов дерева.
		public Turn (int[,]StartDesk, int side, int WhoTurn, int MaxMem)
		{
			int		a,b,c;
			MaxVariants=MaxMem;
			TurnTree=new int[MaxVariants,3];
			Positions=new int[10,10,10];
			// One weight slot per tree row, sized like TurnTree.
			PositionsWeight=new int[MaxVariants];
			PositionsCount=0;
			for (a=1;a<=8;a++)
				for (b=1;b<=8;b++)
					Positions[0,a,b]=StartDesk[a,b];
			TreeLevels=new int[99+1];
			TreeLevels[0]=0;
			LevelCount=0;
			// Holds 100 entries, one per possible tree level.
			limitvalues=new int[99+1];
			TurnTree[0,0]=0;  TurnTree[0,1]=0;

			for (c=1;c<=2;c++)
				for (a=1;a<=8;a++)
					for (b=1;b<=8;b++)
						areaw[a,b,c]=(a+b)-2;

			myside=side;
			if (myside==1) opponentside=2; else opponentside=1;
			whoturn=WhoTurn;
			WriteIndex=0;
			CurrentParent=0;
			depth=0;
			for (a=1;a<=2;a++)
			{
				endspiele[a]=false;
				nearendspiele[a]=3;
			}
			EndSpieleLine=9;
			LastTurn=0;
		}

		#endregion

		#region Старт вычисления.

		/// <summary>
		/// Visited marks for the recursive jump searches; it prevents cycling between squares
		/// within one search.
		/// </summary>
		private int [,]v_desk = new int[9+1,9+1];
		public bool[]	endspiele = new bool[2+1];
		private int[]	nearendspiele = new int[2+1];
		public bool		Stopped=true;
		/// <summary>
		/// Room for 50 entries of two values each.
		/// </summary>
		private int[,]	BlackList = new int[50,2];
		/// <summary>
		/// Filled by SelectTurnPath with the squares of one move, 1-based; a jump chain ends with
		/// x=-1.
		/// </summary>
		public Position[]	BestTurnPath = new Position[20];

		// Запускает вычисление.
		public void StartCalculation()
		{
			int		a,x,y;
			PositionsCount=0;

			// Очистим дерево от предыдущих вычислений.
			LevelCount=0;
			TurnTree[0,0]=0; TurnTree[0,1]=0;
			// Every row is zeroed, not only the used ones, because ReturnTree finds the end of the
			// tree by the first row whose column 0 is zero.
			for (a=0;a<=MaxVariants-1;a++)
			{
				TurnTree[a,0]=0;  TurnTree[a,1]=0;
				TurnTree[a,2]=0;
			}
			for (a=0;a<=99;a++)
			{
				TreeLevels[a]=0;
			}

			// Веса.
			for (var side=1;side<=2;side++)
				for (x=1;x<=8;x++)
					for (y=1;y<=8;y++)
						areaw[x,y,side]=(x+y)-2;

			// Weights are reset to (x+y)-2 before DetectEndSpiele, so that it can overwrite them
			// with endgame weights for this run.
			WriteIndex=0;


		
			DetectEndSpiele(0);
			DetectWin=false;
			Stopped=false;
			NoFindWinInEndspiele=false;
	
			// Stopped was cleared just above, before the thread starts, so a caller polling
			// Stopped cannot see a stale true.
			th = new System.Threading.Thread(Calculation);
			th.Start();
		}

		// Запускает поиск.
		private void Calculation()
		{
			if (endspiele[myside]==true)
			{
				// In the endgame the tree search is skipped, and the move comes from
				// EndSpieleTurn.
				BestTurn=EndSpieleTurn(myside, 0, enddepth, enddepth);
				Stopped=true;
			}
			else
			{
				// Запускается первый уровень.
				depth=1;
				NextLevel(1,false);

				// Запускаются последующие уровни.
				for (var i=depth;i<=depth_limit-1;i++)
				{
					// Each pass deepens by one level. It ends early on a found win or once
					// WriteIndex passes a sixth of MaxVariants; for example, with MaxVariants
					// 600000 it stops after 100000.
					NextLevel(i,false);
					if (DetectWin)
					{
						Stopped=true;
						break;
					}
					if (WriteIndex>MaxVariants/6)
					{
						Stopped=true;
						break;
					}
				}
			}

			StopCalculation();
			Stopped=true;
		}



		// ГЕНЕРАТОР ХОДОВ.

		// Сконвентировать 4 переменных в одну.
		private int Convert8(int x1, int y1, int x2, int y2)
		{
			// Packs four coordinates 0..8 as base-9 digits: (1,2,3,4) gives ((11*9+3)*9)+4 = 922.
			return (((((x1*9)+y1)*9)+x2)*9)+y2;
		}

		// Проверка хода на валидность.
		private bool ValidateTurn(int x1, int y1, int x2, int y2,int posnum)
		{
			// Depth-first search for a chain of jumps from (x1,y1) to (x2,y2). A jump passes over
			// an occupied orthogonal neighbour onto an empty square two away. The caller must
			// clear v_desk first.
			int distance;
			distance=Math.Abs(x2-x1)+Math.Abs(y2-y1);		
			// A single straight jump over an occupied square succeeds; the landing cell is not
			// checked here, because PossibleTurns only offers empty targets.
			if (distance==2)
			{
				if (x2-x1==-2 && Positions[posnum,x1-1,y1]!=0)
				{
					return true;
				}
				if (x2-x1==2 && Positions[posnum,x1+1,y1]!=0)
				{
					return true;
				}
				if (y2-y1==-2 && Positions[posnum,x1,y1-1]!=0)
				{
					return true;
				}
				if (y2-y1==2 && Positions[posnum,x1,y1+1]!=0)
				{
					return true;
				}
			}
			else if (x1==x2 && y1==y2)
			{			
				return true;
			}
			// Each square is expanded once. The bounds x1>=3 and x1<=6 keep the landing square
			// inside 1..8.
			if (v_desk[x1,y1]==0)
			{
				v_desk[x1,y1]=1;
				if (x1>=3 && Positions[posnum,x1-1,y1]!=0 && Positions[posnum,x1-2,y1]==0)
				{
					if (ValidateTurn(x1-2,y1,x2,y2,posnum))
					{
						return true;
					}
				}
				if (y1>=3 && Positions[posnum,x1,y1-1]!=0 && Positions[posnum,x1,y1-2]==0)
				{
					if (ValidateTurn(x1,y1-2,x2,y2,posnum))
					{
						return true;
					}
				}
				if (x1<=6 && Positions[posnum,x1+1,y1]!=0 && Positions[posnum,x1+2,y1]==0)
				{
					if (ValidateTurn(x1+2,y1,x2,y2,posnum))
					{
						return true;
					}
				}
				if (y1<=6 && Positions[posnum,x1,y1+1]!=0 && Positions[posnum,x1,y1+2]==0)
				{
					if (ValidateTurn(x1,y1+2,x2,y2,posnum))
					{
						return true;
					}
				}
			}
			return false;
		}

		// Находится ли клетка в выигрышном углу стороны.
		private bool WinningArea(int x, int y, int side)
		{
			// Side 1's goal is x 5..8, y 6..8; side 2's is x 1..4, y 1..3. Each holds 12 cells.
			if (side==1)
			{
				if (x>=5 && y>=6) return true;
				return false;
			}
			if (x<=4 && y<=3) return true;
			return false;
		}

		// Подбор ходов		
		private int[] PossibleTurns(int posnum, int side)
		{
			// Returns packed moves for side, ending with -1. Targets are only empty cells next to
			// some pawn, since both steps and jump landings lie beside a piece.
			int		x,y,turn,j,gain;
			int[]	Turns=new int[5*96];
			Position[]	Pawns=new Position[51+1];
			
			// 10x10, so marking x-1 or y+1 from edge pawns stays in bounds.
			int[,]desk=new int[10,10];

			bool isEndSpiele=false;

			#region Подготовка.
			// Массив возможных ходов заполняется не занятыми клетками.
			turn=-1;
			// Разметим желательные ходы.
			for (x=1;x<=8;x++)
			{
				for (y=1;y<=8;y++)
				{
					if (Positions[posnum,x,y]!=0)
					{
						desk[x-1,y]=1;
						desk[x+1,y]=1;
						desk[x,y-1]=1;
						desk[x,y+1]=1;
					}
				}
			}


			// Подбираем цели.
			for (x=1;x<=8;x++)
			{
				for (y=1;y<=8;y++)
				{
					if (Positions[posnum,x,y]==0 && desk[x,y]==1)
					{
						turn=turn+1;
						Pawns[turn].x=x;
						Pawns[turn].y=y;
					}
				}
			}
			// x=-1 ends the target list.
			turn=turn+1;
			Pawns[turn].x=-1;
			#endregion

			// Подбор ходов.
			int goodjumps=0;
			int turn2;
			turn=-1;
			turn2=-1;
			for (x=1;x<=8;x++)
			{
				for (y=1;y<=8;y++)
				{
					if (Positions[posnum,x,y]==side)
					{
						turn=-1;
						while(Pawns[turn=turn+1].x!=-1)
						{
                            // Gain is the weight change plus half the coordinate progress, signed
                            // per side, with integer division. For side 1 in the middlegame,
                            // (3,3)->(3,5) gives 6-4 = 2, plus (0+2)/2 = 1, so 3.
                            gain=PawnWeight(Pawns[turn].x,Pawns[turn].y,side)-PawnWeight(x,y,side)+(side==1? (Pawns[turn].x-x+(Pawns[turn].y-y)) / 2 : -(Pawns[turn].x-x+(Pawns[turn].y-y)) / 2);
							// In our endgame, our own moves score only ±10: -10 for leaving the
							// corner, or for moving backwards by more than 1 outside it; -10 moves
							// are then filtered out.
							if (side==myside && endspiele[myside]==true && isEndSpiele==false)
							{
								if (WinningArea(x,y,myside) && !WinningArea(Pawns[turn].x, Pawns[turn].y, myside))
								{
									gain=-10;
								}
								else if (!WinningArea(x,y,myside) && gain<-1)
								{
									gain=-10;
								}
								else gain=10;
							}
							// Moves that lose weight are dropped, except that a loss of 1 is
							// allowed in our endgame.
							if (gain>=0 || ((gain>=-1) && endspiele[myside]==true))
							{
								// Если ход на соседний квадрат.
								if (Math.Abs(Pawns[turn].x-x)+Math.Abs(Pawns[turn].y-y)==1)
								{
									if (Positions[posnum,Pawns[turn].x,Pawns[turn].y]==0)
									{
										turn2=turn2+1;
										Turns[turn2]=Convert8(x,y,Pawns[turn].x,Pawns[turn].y);
									}
								}
								// Если прыжок через соседнюю шашку.
								else if (Math.Abs(Pawns[turn].x-x) % 2 ==0 && Math.Abs(Pawns[turn].y-y) % 2 ==0)
								{
									// Очистим проверочный массив.
									for (var i=1;i<=8;i++)
									{
										for (j=1;j<=8;j++)
										{
											v_desk[i,j]=0;
										}
									}
									// Возможен ли такой ход?
									if (ValidateTurn(x,y,Pawns[turn].x,Pawns[turn].y,posnum)==true)
									{
										if (endspiele[myside]==false && Zevok==false)
										{
											if (gain>=4) goodjumps++;
										}
										// Запишем ход его в массив.
										turn2=turn2+1;
										Turns[turn2]=Convert8(x,y,Pawns[turn].x,Pawns[turn].y);
									}
								}
							}
						}
					}
				}
			}
			// Ends the move list with -1.
			turn2=turn2+1;
			Turns[turn2]=-1;
			
			// Если найдено не меньше двух выгодных прыжков, оставляем только выгодные ходы.
			if (goodjumps>=2)
			{
				// In-place compaction is sound because the write index j never passes the read
				// index turn2. Steps as well as jumps are kept only if their gain is at least 4.
				turn2=-1;
				j=-1;
				// Уберем все шашки, ход которых не выгоден.
				while (Turns[turn2=turn2+1]!=-1)
				{
					// Высвечиваем его ход:
					int a1, b1, a2, b2;
					ReConvert8(out a1, out b1, out a2, out b2, Turns[turn2]);
					gain=PawnWeight(a2,b2,side)-PawnWeight(a1,b1,side)+(side==1? (a2-a1+(b2-b1)) / 2 : -(a2-a1+(b2-b1)) / 2);
					if (gain>=4)
					{
						Turns[j=j+1]=Turns[turn2];
					}
				}

				Turns[j=j+1]=-1;
			}

			return Turns;
		}

		// Обратное конведтированию в 8 - получение входных данных.
		public void ReConvert8(out int x1, out int y1, out int x2, out int y2, int value8)
		{
			// Peels base-9 digits off in reverse order of Convert8: 922 gives y2=4, x2=3, y1=2,
			// x1=1.
			int	v=value8;
			y2=v % 9;v=v / 9;
			x2=v % 9;v=v / 9;
			y1=v % 9;v=v / 9;
			x1=v % 9;
		}

		

		// Получить срез дерева, который не изменится при его перерасчете.
		public int[,] ReturnTree(int level)
		{
			int i, j;
			// Returns a copy of the tree rows with the row count in [0,0]. In the endgame it
			// returns {{-1}}, since no tree is built there.
			if (endspiele[myside]==false)
			{
				int[,] a;
				if (level==depth)
				{
					int index=0;
					while (TurnTree[++index,0]!=0);
					// index is the first empty row found from 1; rows 0..index are copied.
					a=new int[index+1,3];
					for (i=0;i<=index;i++)
					{
						for (j=0;j<=3-1;j++)
						{
							a[i,j]=TurnTree[i,j];
						}
					}
					a[0,0]=index;
					
				}
				else
				{
					if (level==1)
					{
						// This writes to the live TreeLevels, so it changes the search state and
						// not only the copy.
						if (TreeLevels[1]<2) TreeLevels[1]=2;
					}
				
					a=new int[TreeLevels[level]+1,3];

					for (i=0;i<=TreeLevels[level];i++)
					{
						for (j=0;j<=3-1;j++)
						{
							a[i,j]=TurnTree[i,j];
						}
					}
					a[0,0]=TreeLevels[level];
				}
	
				return a;
			}

			return new int[1,1] {{-1}};
		}

		#endregion

		#region Сравнение дерева и выборка лучшего хода.

		// Сравнить два значения в зависимости от кому выгоден ход.
		// И соответственно даже MinMax.
		private bool BigValueSide(int value1, int value2, int level)
		{
			// Returns whether value1 is preferred: larger on the mover's levels, smaller on the
			// opponent's. If whoturn is myside, odd levels maximise; for example, at level 2,
			// (5,3) gives false.
			if (endspiele[myside]==true || EndSpieleLinePawns>=10 || OneMode==true)
			{
				if (value1>value2) return true; else return false;
			}
			else if (this.whoturn==myside && level % 2 ==1)
			{
				if (value1>value2) return true; else return false;
			}
			else if (this.whoturn!=myside && level % 2 ==0)
			{
				if (value1>value2) return true; else return false;
			}
			else if (value1<value2) return true; else return false;
		}

		// Устанавливает перменную endspiele при необходимости.
		private void DetectEndSpiele(int posnum)
		{
			int x,y,side;
			// p starts at 12 and loses one per own pawn still behind the x+y=9 line (side 1:
			// x+y<9; side 2: x+y>9). 12 means every pawn has crossed.
			int	p=12;

			// Only myside is examined.
			for (side=myside;side<=myside;side++)
			{
				if (endspiele[side]==false)
				{
					p=12;
					for (x=1;x<=8;x++)
					{
						for (y=1;y<=8;y++)
						{
							if (Positions[posnum,x,y]==side)
							{
								if (side==1)
								{
									if (x+y<7+2)
									{
										p--;
									}
								}
								else
								{
									if (x+y>8+1)
									{
										p--;
									}
								}
							}
						}
					}
					nearendspiele[side]=3;
					if (p==12)	// Эндшпиль.
					{
						// Tracing both assignments gives areaw[x,y]=min(x,y-1) for y 2..9, while
						// column y=1 keeps (x+y)-2. For example, (8,8)=7, (5,8)=5, (7,7)=6.
						for (x=1;x<=8;x++)
						{
							for (y=8-x+1;y<=8;y++)
							{
								areaw[y,10-x,side]=9-x;
								areaw[9-x,y+1,side]=9-x;
							}
						}
						endspiele[side]=true;
					}
				}
			}
			// Once the endgame is set, the block above is skipped and p stays 12.
			EndSpieleLinePawns=p;
		}

		// Функция анализа дерева ходов.
		private void CalculateBlackList()
		{
			// Level-1 moves with weight above -1000 are averaged, and those below the truncated
			// average get -10000. For example, 10, 20, 30, -5000 give a sum of 60 over 3, an
			// average of 20, and 10 is marked.
			int a;
			// Отсекает ходы первого уровня, вес которых ниже среднего.

			int sum=0;
			int count=0;
			for (a=1;a<=TreeLevels[1];a++)
			{
				if (TurnTree[a,2]>-1000)
				{
					count++;
					sum+=TurnTree[a,2];
				}
			}
			// No live level-1 move at all stops the calculation.
			if (count==0)
			{
				StopCalculation();
				return;
			}
			sum=sum / count;

			for (a=1;a<=TreeLevels[1];a++)
			{
				if (TurnTree[a,2]>-1000 && TurnTree[a,2]<sum)
				{
					TurnTree[a,2]=-10000;
				}
			}

			// Удаляем все варианты, которые не следует исследовать далее.
			var v=0;			// Кол-во отсеянных вариантов.
			for (a=1;a<=TreeLevels[1];a++)
			{
				if (TurnTree[a,2]<=-1000)
				{
					v++;
				}

				// Once at most one level-1 move is left unpruned, the calculation is stopped; in
				// the example above, 2 of 4 are pruned against a threshold of 3, so the search
				// goes on.
				if (v>=TreeLevels[1]-1)
				{
					StopCalculation(); // Нет полезных ходов. Вычисление окончено.
				}
			}
		}

		// Записать путь хода в BestTurnPath, вернуть его длину или 0.
		public int SelectTurnPath (int x1, int y1, int x2, int y2, int posnum, int length)
		{
			// Walks the same search as ValidateTurn while recording squares into BestTurnPath,
			// from slot length+1 on. Each level returns length+1, so a top-level call with length
			// 0 returns 1 on success and 0 on failure. v_desk must be cleared first.
			int distance;
			distance=Math.Abs(x2-x1)+Math.Abs(y2-y1);		
			if (distance==1)
			{
				if (x2-x1==-1 && Positions[posnum,x1-1,y1]==0)
				{
					BestTurnPath[length+1].x=x1-1;
					BestTurnPath[length+1].y=y1;
					return length+1;
				}
				if (x2-x1==1 && Positions[posnum,x1+1,y1]==0)
				{
					BestTurnPath[length+1].x=x1+1;
					BestTurnPath[length+1].y=y1;
					return length+1;
				}
				if (y2-y1==-1 && Positions[posnum,x1,y1-1]==0)
				{
					BestTurnPath[length+1].x=x1;
					BestTurnPath[length+1].y=y1-1;
					return length+1;
				}
				if (y2-y1==1 && Positions[posnum,x1,y1+1]==0)
				{
					BestTurnPath[length+1].x=x1;
					BestTurnPath[length+1].y=y1+1;
					return length+1;
				}
			}
			else if (distance==2)
			{
				// The last jump writes its landing square and sets x=-1 after it to end the path;
				// a single step writes no end marker.
				if (x2-x1==-2 && Positions[posnum,x1-1,y1]!=0)
				{
					BestTurnPath[length+1].x=x1-2;
					BestTurnPath[length+1].y=y1;
					BestTurnPath[length+2].x=-1;
					return length+1;
				}
				if (x2-x1==2 && Positions[posnum,x1+1,y1]!=0)
				{
					BestTurnPath[length+1].x=x1+2;
					BestTurnPath[length+1].y=y1;
					BestTurnPath[length+2].x=-1;
					return length+1;
				}
				if (y2-y1==-2 && Positions[posnum,x1,y1-1]!=0)
				{
					BestTurnPath[length+1].x=x1;
					BestTurnPath[length+1].y=y1-2;
					BestTurnPath[length+2].x=-1;
					return length+1;
				}
				if (y2-y1==2 && Positions[posnum,x1,y1+1]!=0)
				{
					BestTurnPath[length+1].x=x1;
					BestTurnPath[length+1].y=y1+2;
					BestTurnPath[length+2].x=-1;
					return length+1;
				}
			}
			else if (x1==x2 && y1==y2)
			{			
				// Reaching the target inside a recursion returns a nonzero length and so counts as
				// success.
				return length;
			}
			if (v_desk[x1,y1]==0)
			{
				v_desk[x1,y1]=1;
				if (x1>=3 && Positions[posnum,x1-1,y1]!=0 && Positions[posnum,x1-2,y1]==0)
				{
					// Deeper squares are written by the recursive call first, then this level's
					// landing square is written into its own slot.
					if (SelectTurnPath(x1-2,y1,x2,y2,posnum,length+1)!=0)
					{
						BestTurnPath[length+1].x=x1-2;
						BestTurnPath[length+1].y=y1;
						return length+1;
					}
				}
				if (y1>=3 && Positions[posnum,x1,y1-1]!=0 && Positions[posnum,x1,y1-2]==0)
				{
					if (SelectTurnPath(x1,y1-2,x2,y2,posnum,length+1)!=0)
					{
						BestTurnPath[length+1].x=x1;
						BestTurnPath[length+1].y=y1-2;
						return length+1;
					}
				}
				if (x1<=6 && Positions[posnum,x1+1,y1]!=0 && Positions[posnum,x1+2,y1]==0)
				{
					if (SelectTurnPath(x1+2,y1,x2,y2,posnum,length+1)!=0)
					{
						BestTurnPath[length+1].x=x1+2;
						BestTurnPath[length+1].y=y1;
						return length+1;
					}
				}
				if (y1<=6 && Positions[posnum,x1,y1+1]!=0 && Positions[posnum,x1,y1+2]==0)
				{
					if (SelectTurnPath(x1,y1+2,x2,y2,posnum,length+1)!=0)
					{
						BestTurnPath[length+1].x=x1;
						BestTurnPath[length+1].y=y1+2;
						return length+1;
					}
				}
			}
			return 0;
		}
		#endregion

		#region Выигрыш за 1 ход.
		// Проверяет, если ход выигрышный для данной шашки.
		private bool IfWin(int x1, int y1, int x2, int y2, int posnum, int side)
		{
			// The moving pawn is counted in advance (cntpawn starts at 1), so 11 pawns already in
			// the corner plus the mover exceed 11 and win.
			int x,y;
			int cntpawn=1;
			if (side==1)
			{
				if (x2>=5 && y2>=6)
				{
					for (x=5;x<=8;x++)
					{
						for (y=6;y<=8;y++)
						{
							// A pawn moving from inside the corner adds nothing to the count, so
							// the result is false.
							if (x==x1 && y==y1) return false;
							if (Positions[posnum,x,y]==side) cntpawn++;
						}
					}
					if (cntpawn>11) return true;
				}
			}
			else
			{
				if (x2<=4 && y2<=3)
				{
					for (x=1;x<=4;x++)
					{
						for (y=1;y<=3;y++)
						{
							if (x==x1 && y==y1) return false;

							if (Positions[posnum,x,y]==side) cntpawn++;
						}
					}
					if (cntpawn>11) return true;
				}
			}
			return false;
		}
		#endregion
	}
}
