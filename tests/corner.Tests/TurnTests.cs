/*
 * Each test builds a board, lets Turn search it on its own thread and reads the result only after
 * StopCalculation has joined that thread. Think polls Stopped for up to 60 seconds and fails after
 * that. Cells decodes a packed move with ReConvert8 into its from and to cells. Boards are 10x10
 * arrays used at indices 1 to 8.
 */
using System;
using System.Linq;
using System.Threading;
using corner;
using Xunit;
using static Ui;

// Поиск хода, как его ведет MainForm: SetParams, SetStartPosition, StartCalculation, Stopped, ReturnBestTurn, ReturnTree.
public class TurnTests
{
	// Угол 4x3 слева вверху - стороне top, справа внизу - стороне bottom.
	static int[,] Corners(int top, int bottom)
	{
		var d = new int[10, 10];
		for (int x = 1; x <= 4; x++)
			for (int y = 1; y <= 3; y++)
			{
				d[x, y] = top;
				d[x + 4, y + 5] = bottom;
			}
		return d;
	}

	// Начальная расстановка.
	static int[,] StartDesk() => Corners(1, 2);

	// stopAfter - остановить просчет через столько миллисекунд, как его останавливает ThreadTimer.
	static Turn Think(int[,] desk, int side = 2, int depth = 100, int mem = 1000000, Action<Turn> setup = null, int stopAfter = 0)
	{
		var t = new Turn(mem);
		t.SetParams(side, side, depth);
		t.enddepth = 4;
		setup?.Invoke(t);
		t.SetStartPosition(desk);
		t.StartCalculation();
		// Asserting that Stopped is still false after the wait shows that StopCalculation
		// interrupts a search still in progress.
		if (stopAfter > 0)
		{
			Thread.Sleep(stopAfter);
			Assert.False(t.Stopped);
			t.StopCalculation();
		}
		var end = DateTime.Now.AddSeconds(60);
		while (!t.Stopped) { Assert.True(DateTime.Now < end); Thread.Sleep(10); }
		t.StopCalculation();
		return t;
	}

	static (int x1, int y1, int x2, int y2) Cells(Turn t, int turn)
	{
		t.ReConvert8(out int x1, out int y1, out int x2, out int y2, turn);
		return (x1, y1, x2, y2);
	}

	static (int x1, int y1, int x2, int y2) Best(Turn t) => Cells(t, t.ReturnBestTurn());

	[Fact]
	public void ComputerAnswersWithALegalMoveAndListsItsCandidates()
	{
		var desk = StartDesk();
		desk[4, 3] = 0; desk[5, 3] = 1; // d6 - e6
		var t = Think(desk);
		var best = t.ReturnBestTurn();
		var m = Best(t);
		Assert.Equal(2, desk[m.x1, m.y1]);
		Assert.Equal(0, desk[m.x2, m.y2]);
		Assert.True(t.depth >= 2);

		var tree = t.ReturnTree(1);
		// tree[0,0] is the count of first-level moves. Each must start on a side-2 checker, end on
		// an empty cell and have parent 0, and the chosen move must be listed with its weight.
		Assert.True(tree[0, 0] > 1);
		bool listed = false;
		for (int i = 1; i <= tree[0, 0]; i++)
		{
			var c = Cells(t, tree[i, 0]);
			Assert.Equal(2, desk[c.x1, c.y1]);
			Assert.Equal(0, desk[c.x2, c.y2]);
			Assert.Equal(0, tree[i, 1]);
			listed |= tree[i, 0] == best && tree[i, 2] == t.ReturnBestTurnWeight();
		}
		Assert.True(listed);
		Assert.InRange(t.progress / t.progresstotal, 0, 1);
	}

	// Эндшпиль стороны 2: 11 шашек в углу, двенадцатая рядом с пустой клеткой d6.
	static int[,] EndDesk()
	{
		var d = Corners(2, 1);
		d[4, 3] = 0;
		d[4, 4] = 2;
		return d;
	}

	[Fact]
	public void EndgameTakesTheWinningMove()
	{
		var t = Think(EndDesk());
		// Eleven side-2 checkers are home and the twelfth is next to the last empty cell, so the
		// endgame search picks that step, and a win scores at least 5000.
		Assert.True(t.endspiele[2]);
		Assert.Equal((4, 4, 4, 3), Best(t));
		Assert.True(t.ReturnBestTurnWeight() >= 5000);

		// Глубина эндшпиля больше досок Positions: поиск не падает, остановленный, как по ThreadTimer, дает выигрышный ход.
		var deep = Think(EndDesk(), setup: a => a.enddepth = 31, stopAfter: 500);
		// enddepth 31 is more than the boards in Positions. EndSpieleTurn stops recursing at the
		// last one, and the winning move still comes out after a stop at 500 ms.
		Assert.Equal((4, 4, 4, 3), Best(deep));
	}

	[Fact]
	public void BlundersPlayAnotherMoveThanTheBest()
	{
		var desk = StartDesk();
		desk[4, 3] = 0; desk[5, 3] = 1;
		// With ZevokPercent 0 the check rnd.Next(100) < 0 never passes, and with 100 it always
		// does, so the second search plays the best of the other first-level moves.
		var never = Think(desk, setup: t => t.SetZevok(true, 0));
		var always = Think(desk, setup: t => t.SetZevok(true, 100));
		Assert.NotEqual(never.ReturnBestTurn(), always.ReturnBestTurn());
		var tree = always.ReturnTree(1);
		Assert.Contains(always.ReturnBestTurn(), Enumerable.Range(1, tree[0, 0]).Select(i => tree[i, 0]));
	}

	[Fact]
	public void StopCalculationEndsTheSearchWithItsBestMoveSoFar()
	{
		var t = new Turn(1000000);
		t.SetParams(2, 2, 100);
		t.SetStartPosition(StartDesk());
		// A 50 ms pause catches the thread still running, and StopCalculation must return only
		// after that thread has finished.
		for (int i = 0; i < 5; i++) // поток кончается быстро: несколько попыток поймать его живым
		{
			t.StartCalculation();
			Thread.Sleep(50);
			Assert.False(t.Stopped);
			var th = Get<Thread>(t, "th");
			t.StopCalculation();
			bool alive = th.IsAlive;
			Assert.False(alive);
			Assert.True(t.Stopped);
			Assert.Equal(2, StartDesk()[Best(t).x1, Best(t).y1]);
		}
	}

	[Fact]
	public void SearchStopsWritingBeforeTheTreeIsFull()
	{
		// With room for only 100 tree nodes the search stops writing early, yet a best move from
		// the last complete level remains.
		var t = Think(StartDesk(), mem: 100);
		Assert.InRange(t.WriteIndex, 1, 99);
		Assert.Equal(2, StartDesk()[Best(t).x1, Best(t).y1]);
	}

	[Fact]
	public void BlacklistedFirstMovesAreNeitherExpandedNorPlayed()
	{
		var desk = StartDesk();
		desk[8, 8] = 0; desk[4, 6] = 2; // прыжки весят больше шагов
		var t = Think(desk, depth: 4);
		var tree = Get<int[,]>(t, "TurnTree");
		var levels = Get<int[]>(t, "TreeLevels");
		var expanded = new bool[levels[1] + 1];
		// A first-level move counts as expanded if some level-3 node reaches it through its
		// level-2 parent. Each unexpanded one must carry a weight of -1000 or less.
		for (int i = levels[2] + 1; i <= levels[3]; i++) expanded[tree[tree[i, 1], 1]] = true;
		int cut = 0;
		for (int a = 1; a <= levels[1]; a++)
		{
			if (!expanded[a])
			{
				Assert.True(tree[a, 2] <= -1000);
				cut++;
			}
			if (tree[a, 0] == t.ReturnBestTurn()) Assert.True(tree[a, 2] > -1000);
		}
		Assert.InRange(cut, 1, levels[1] - 1);
	}

	[Fact]
	public void OneModeSearchesOnlyOwnMovesOnEveryLevel()
	{
		// Only side 1 has checkers, so level 2 grows beyond level 1 only if OneMode searches own
		// moves there.
		var desk = Corners(1, 0);
		var t = Think(desk, side: 1, depth: 3, setup: a => a.OneMode = true);
		var levels = Get<int[]>(t, "TreeLevels");
		Assert.True(levels[2] > levels[1]);
		Assert.Equal(1, desk[Best(t).x1, Best(t).y1]);
	}
}
