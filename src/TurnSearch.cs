using System;

namespace corner
{
	partial class Turn
	{
		#region Поиск хода.
		// Зевок в текущем просчете.
		private bool		ZevokNow;
		private static Random	rnd = new Random();

		// Строит уровень level дерева ходов.
		// NoBlackList - не отсеивать после уровня ходы первого уровня.
		private void NextLevel(int level, bool NoBlackList)
		{
			// TreeLevels[k] is the last node index of level k, so level k spans
			// TreeLevels[k-1]+1..TreeLevels[k]. Parents are expanded in order, so each parent's
			// children are contiguous.
			int		a,i,p,top,side,x1,y1,x2,y2;
			int[]	chain=new int[99+1];
			// Родители уровня: корень для первого, иначе узлы предыдущего уровня.
			int		first=(level==1)? 0 : TreeLevels[level-2]+1;
			int		last=TreeLevels[level-1];

			if (Stopped) return;
			// The blunder chance is drawn once per search.
			if (level==1) ZevokNow=Zevok && rnd.Next(100)<ZevokPercent;
			// Нечетные уровни - свои ходы, четные - ответы противника.
			if (level % 2==1 || OneMode) side=myside; else side=opponentside;
			progress=0;
			progresstotal=last-first+1;
			NotComplete=false;

			for (CurrentParent=first;CurrentParent<=last && !NotComplete;CurrentParent++)
			{
				progress++;
				// Цепочка ходов от родителя к корню.
				i=0;
				top=0;
				for (p=CurrentParent;p!=0;p=TurnTree[p,1])
				{
					chain[i++]=TurnTree[p,0];
					top=p;
				}
				// Отсеянные ходы первого уровня не развиваем.
				if (TurnTree[top,2]<=-1000) continue;

				// Позиция родителя - стартовая с ходами цепочки.
				for (x1=1;x1<=8;x1++)
					for (y1=1;y1<=8;y1++)
						Positions[1,x1,y1]=Positions[0,x1,y1];
				// Moves are replayed oldest first, because a later move may move a piece that an
				// earlier one moved.
				while (i>0)
				{
					ReConvert8(out x1, out y1, out x2, out y2, chain[--i]);
					Positions[1,x2,y2]=Positions[1,x1,y1];
					Positions[1,x1,y1]=0;
				}

				int[] turns=PossibleTurns(1,side);
				for (a=0;turns[a]!=-1;a++)
				{
					// WriteIndex is incremented before writing, so stopping at MaxVariants-1 keeps
					// every write in range.
					if (Stopped || WriteIndex>=MaxVariants-1)
					{
						NotComplete=true;
						break;
					}
					ReConvert8(out x1, out y1, out x2, out y2, turns[a]);
					// Undoing sets the target back to 0, which is correct because targets are
					// always empty squares.
					Positions[1,x1,y1]=0;
					Positions[1,x2,y2]=side;
					WriteIndex++;
					TurnTree[WriteIndex,0]=turns[a];
					TurnTree[WriteIndex,1]=CurrentParent;
					TurnTree[WriteIndex,2]=PosWeight(1,x1,y1,x2,y2);
					Positions[1,x2,y2]=0;
					Positions[1,x1,y1]=side;
				}
			}
			// Недостроенный уровень не учитываем.
			if (NotComplete) return;
			// If the level was incomplete, the earlier BestTurn and depth are kept.
			TreeLevels[level]=WriteIndex;
			depth=level+1;

			// Переносим веса к первому уровню.
			for (i=level;i>=2;i--)
			{
				p=-1;
				for (a=TreeLevels[i-1]+1;a<=TreeLevels[i];a++)
				{
					int parent=TurnTree[a,1];
					// Skipping these keeps the -10000 mark on discarded first-level moves.
					if (i==2 && TurnTree[parent,2]<=-1000) continue;
					// The first child of each parent replaces the parent's own weight; later
					// children replace it only when better for the child's level.
					if (parent!=p || BigValueSide(TurnTree[a,2],TurnTree[parent,2],i))
						TurnTree[parent,2]=TurnTree[a,2];
					p=parent;
				}
			}

			// Лучший ход первого уровня.
			int best=1;
			for (a=2;a<=TreeLevels[1];a++)
				if (BigValueSide(TurnTree[a,2],TurnTree[best,2],1)) best=a;
			// Blunder: with at least two moves, the best move other than the top one is played.
			if (ZevokNow && TreeLevels[1]>1)
			{
				// Зевок: лучший из остальных ходов.
				p=(best==1)? 2 : 1;
				for (a=1;a<=TreeLevels[1];a++)
					if (a!=best && BigValueSide(TurnTree[a,2],TurnTree[p,2],1)) p=a;
				best=p;
			}
			BestTurn=TurnTree[best,0];
			BestTurnWeight=TurnTree[best,2];

			if (!NoBlackList) CalculateBlackList();
		}

		// Просчет эндшпиля: только свои ходы, в глубину на enddepth ходов.
		private int EndSpieleTurn(int side, int posnum, int depth, int enddepth)
		{
			// depth counts down to 1. The method returns 0 when there is no move, and leaves the
			// chosen weight in BestTurnWeight.
			int		a,x,y,x1,y1,x2,y2,weight;
			int		best=0;
			int		bestweight=0;
			int[]	turns=PossibleTurns(posnum,side);

			if (depth==enddepth)
			{
				a=0;
				while (turns[a]!=-1) a++;
				progress=0;
				progresstotal=a;
			}
			for (a=0;turns[a]!=-1;a++)
			{
				ReConvert8(out x1, out y1, out x2, out y2, turns[a]);
				for (x=1;x<=8;x++)
					for (y=1;y<=8;y++)
						Positions[posnum+1,x,y]=Positions[posnum,x,y];
				Positions[posnum+1,x1,y1]=0;
				Positions[posnum+1,x2,y2]=side;
				// Выигрышный ход берем сразу, более короткий выигрыш весит больше.
				if (IfWin(x1,y1,x2,y2,posnum,side))
				{
					// A win found at depth 3 adds 3; the same win found two levels deeper adds 1.
					BestTurnWeight=PosWeight(posnum+1,x1,y1,x2,y2)+depth;
					return turns[a];
				}
				weight=PosWeight(posnum+1,x1,y1,x2,y2);
				// Глубже последней доски Positions не идем.
				if (depth>1 && posnum+2<Positions.GetLength(0) && !Stopped && EndSpieleTurn(side,posnum+1,depth-1,enddepth)!=0)
					weight=BestTurnWeight;
				if (best==0 || weight>bestweight)
				{
					best=turns[a];
					bestweight=weight;
				}
				if (depth==enddepth) progress++;
			}
			BestTurnWeight=bestweight;
			return best;
		}

		// Останавливает вычисление и ждет окончания потока.
		public void StopCalculation()
		{
			Stopped=true;
			// Joining the current thread would never return.
			if (th!=null && th!=System.Threading.Thread.CurrentThread) th.Join();
		}
		#endregion
	}
}
