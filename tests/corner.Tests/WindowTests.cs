/*
 * Plays MainForm through from end to end. Each test opens the window with Ui.Start, clicks cells
 * and menu items, and waits for the computer with AwaitComputer or Pump, which keep the message
 * loop running. Modal dialogs are answered by an Answer timer, so a menu click that opens one
 * returns only after the answer has closed it. The board is read from layer 1 of f.desk. Side 1
 * starts in x 1-4, y 1-3 and side 2 in x 5-8, y 6-8.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using corner;
using Xunit;
using static Ui;

public class WindowTests
{
	/// <summary>
	/// Counts the side's checkers in layer 1 over x1..x2 and y1..y2. The x bounds come before the y
	/// bounds.
	/// </summary>
	static int Count(int[,,] desk, int side, int x1, int x2, int y1, int y2)
	{
		int n = 0;
		for (int x = x1; x <= x2; x++)
			for (int y = y1; y <= y2; y++)
				if (desk[x, y, 1] == side) n++;
		return n;
	}

	static void Ok(Form dlg) => Get<Button>(dlg, "buttonOK").PerformClick();

	[Fact]
	public void StartShowsPawnsInCornersAndMoveListHeader()
	{
		using (var f = Start())
		{
			Assert.Equal(12, Count(f.desk, 1, 1, 4, 1, 3));
			Assert.Equal(12, Count(f.desk, 2, 5, 8, 6, 8));
			Assert.Equal(24, Count(f.desk, 1, 1, 8, 1, 8) + Count(f.desk, 2, 1, 8, 1, 8));
			Assert.Equal("---Список ходов---", Moves(f).Items[0]);
			// The window is expected to have moved the current directory into the save folder, so
			// relative names such as game.crs below resolve inside it.
			Assert.Equal("save", Path.GetFileName(Environment.CurrentDirectory.TrimEnd('/')));
		}
	}

	[Fact]
	public void NewGameYouFirstShowsSettingsThenResetsBoard()
	{
		using (var f = Start())
		using (var a = new Answer(Ok))
		{
			// Emptying (4,3) first shows that starting a new game restores the full corner.
			f.desk[4, 3, 1] = 0;
			Menu(f, "menuStartWhite");
			Assert.IsType<settings>(Assert.Single(a.Dialogs));
			Assert.Equal(12, Count(f.desk, 1, 1, 4, 1, 3));
			Move(f, 4, 3, 5, 3);
			Assert.Equal("1. d6 - e6", Moves(f).Items[1]);

			// Новая игра, пока компьютер думает: его ход не попадает на новую доску.
			Assert.False(Ai(f).Stopped);
			// Starting again while the search runs must discard its move. After three seconds of
			// message processing the board is back at the start and the list holds only its
			// header.
			Menu(f, "menuStartWhite");
			var end = DateTime.Now.AddSeconds(3);
			Pump(() => DateTime.Now > end);
			Assert.Equal(12, Count(f.desk, 1, 1, 4, 1, 3));
			Assert.Equal(12, Count(f.desk, 2, 5, 8, 6, 8));
			Assert.Single(Moves(f).Items);
		}
	}

	[Fact]
	public void YourMoveStepIsListedAndComputerAnswers()
	{
		using (var f = Start())
		{
			Move(f, 4, 3, 5, 3);
			Assert.Equal(0, f.desk[4, 3, 1]);
			Assert.Equal(1, f.desk[5, 3, 1]);
			AwaitComputer(f);
			Assert.StartsWith("1. d6 - e6 <-> ", (string)Moves(f).Items[1]);
			Assert.NotEmpty(f.listBox1.Items);
		}
	}

	[Fact]
	public void YourMoveChainOfJumpsIsAcceptedIllegalTargetIsRefused()
	{
		using (var f = Start())
		using (var a = new Answer())
		{
			// Both (4,3) to (6,3) and (4,3) to (4,5) would pass over an empty cell. Each is
			// refused with a message and changes nothing.
			Move(f, 4, 3, 6, 3);
			Pump(() => a.Messages.Count == 1);
			Assert.Equal("Нельзя так ходить!", a.Messages[0]);
			Assert.Equal(1, f.desk[4, 3, 1]);
			Move(f, 4, 3, 4, 5);
			Pump(() => a.Messages.Count == 2);
			Assert.Single(Moves(f).Items);

			f.desk[4, 5, 1] = 2; // d7 - d5 - d3: два прыжка
			// The checker jumps over (4,3) to (4,4), then over the new side-2 checker at (4,5) to
			// (4,6). The list shows one move with only its ends, and no message is raised.
			Move(f, 4, 2, 4, 6);
			Assert.Equal(1, f.desk[4, 6, 1]);
			Assert.Equal("1. d7 - d3", Moves(f).Items[1]);
			Assert.Equal(2, a.Messages.Count);
		}
	}

	[Fact]
	public void NewGameComputerFirstMakesTheFirstMove()
	{
		using (var f = Start())
		using (var a = new Answer(Ok))
		{
			Menu(f, "menuStartBlack");
			AwaitComputer(f);
			Assert.IsType<settings>(Assert.Single(a.Dialogs));
			Assert.StartsWith("1. ", (string)Moves(f).Items[1]);
			// When the computer moves first it plays side 1, so one checker has left the top-left
			// corner.
			Assert.Equal(11, Count(f.desk, 1, 1, 4, 1, 3));
			Assert.Matches(@"^0:0\d\.\d{3}$", Get<Label>(f, "Infolabel").Text); // время хода, а не часы
			Move(f, 5, 6, 5, 5);
			Assert.Contains(" <-> e3 - e4", (string)Moves(f).Items[1]);
		}
	}

	[Fact]
	public void UndoAndRedoOfMoves()
	{
		using (var f = Start())
		{
			var start = Desk(f);
			Move(f, 4, 3, 5, 3);
			AwaitComputer(f);
			var after = Desk(f);
			// One Undo takes back both the player's move and the computer's answer, giving the
			// exact starting board. Redo restores both.
			Menu(f, "Undobutton");
			Assert.Equal(start, f.desk);
			Assert.Single(Moves(f).Items);
			Menu(f, "Redobutton");
			Assert.Equal(after, f.desk);
		}
	}

	[Fact]
	public void SaveGameAndLoadItBack()
	{
		using (var f = Start())
		{
			Move(f, 4, 3, 5, 3);
			AwaitComputer(f);
			var saved = Desk(f);
			var line = Moves(f).Items[1];
			using (new Answer(Answer.File(Get<SaveFileDialog>(f, "Savedlg"), Path.GetFullPath("game.crs"))))
				Menu(f, "menuSave");
			Assert.True(File.Exists("game.crs"));

			// Resetting with NewGame first means the compared board must come from the file.
			Call(f, "NewGame", false);
			using (new Answer(Answer.File(Get<OpenFileDialog>(f, "Opendlg"), Path.GetFullPath("game.crs"))))
				Menu(f, "menuLoad");
			Assert.Equal(saved, f.desk);
			Assert.Equal(line, Moves(f).Items[1]);

			// Загрузка, пока компьютер думает: его ход не попадает на загруженную доску.
			f.depth = 100;
			// With depth 100 the search is still running when the load starts. Three seconds later
			// neither the board nor the list shows a computer move on top of the loaded game.
			Move(f, 5, 3, 5, 4);
			Assert.False(Ai(f).Stopped);
			using (new Answer(Answer.File(Get<OpenFileDialog>(f, "Opendlg"), Path.GetFullPath("game.crs"))))
				Menu(f, "menuLoad");
			var end = DateTime.Now.AddSeconds(3);
			Pump(() => DateTime.Now > end);
			Assert.Equal(saved, f.desk);
			Assert.Equal(2, Moves(f).Items.Count);
			File.Delete("game.crs");
		}
	}

	[Fact]
	public void SaveGameAsText()
	{
		using (var f = Start())
		{
			Move(f, 4, 3, 5, 3);
			AwaitComputer(f);
			using (new Answer(Answer.File(Get<SaveFileDialog>(f, "Savedlg"), Path.GetFullPath("game.txt"))))
				Menu(f, "menuSaveAsText");
			var text = File.ReadAllLines("game.txt");
			File.Delete("game.txt");
			Assert.Equal("--- Партия в уголки ---", text[0]);
			Assert.Contains("Неизвестный игрок против Алгоритма Уголки 1.4", text);
			Assert.Contains(Moves(f).Items[1], text);
			// The last line gives the move count, which is one here.
			Assert.Equal("1 ходов", text.Last());
		}
	}

	[Fact]
	public void SettingsOkAppliesCancelDoesNot()
	{
		using (var f = Start())
		{
			using (new Answer(d =>
			{
				Get<RadioButton>(d, "Hard").Checked = true;
				Get<TextBox>(d, "enddepth").Text = "2";
				Get<TextBox>(d, "MemLimit").Text = "5";
				Get<CheckBox>(d, "AutoSv").Checked = true;
				Get<TextBox>(d, "NameBox").Text = "Петя";
				Get<RadioButton>(d, "GamerGood").Checked = true;
				Ok(d);
			}))
				Menu(f, "menuSettings");
			// Hard sets depth 6 on both the form and the Turn. enddepth is expected as 3 although
			// 2 was typed, and MemLimit 5 gives a PosLimit of 320000.
			Assert.Equal(6, f.depth);
			Assert.Equal(3, f.enddepth);
			Assert.Equal((20 - 16) * 80000, f.PosLimit);
			Assert.Equal(1, f.autosave);
			Assert.Equal("Петя", f.GamerName);
			Assert.Equal(3, f.GamerStrength);
			Assert.Equal(6, Ai(f).depth_limit);

			var ai = Ai(f);
			using (new Answer(d =>
			{
				Get<CheckBox>(d, "Unlimited").Checked = true;
				Get<CheckBox>(d, "Zevok").Checked = true;
				Get<TextBox>(d, "ZevokPercent").Text = "30";
				Get<TextBox>(d, "NameBox").Text = "Вася";
				Get<Button>(d, "buttonCancel").PerformClick();
			}))
				Menu(f, "menuSettings");
			Assert.Equal(6, f.depth);
			Assert.False(f.Zevok);
			Assert.Equal("Петя", f.GamerName);
			// Cancel keeps every field and even the same Turn object.
			Assert.Same(ai, Ai(f));

			// Не число в поле: OK не принимает ввод, окно остается открытым и не падает; по шагу на каждый показ.
			Exception error = null;
			// Each step runs on a later pass of the Answer timer while the dialog stays open.
			// Using up all four steps with no error means the first three OK clicks were refused.
			var steps = new Queue<Action<Form>>(new Action<Form>[]
			{
				d => { Get<TextBox>(d, "MemLimit").Text = "x"; Get<TextBox>(d, "enddepth").Text = "x"; Ok(d); },
				d => { Get<TextBox>(d, "enddepth").Text = "5"; Get<TextBox>(d, "depth").Text = ""; Ok(d); },
				d => { Get<TextBox>(d, "depth").Text = "4"; Get<TextBox>(d, "ZevokPercent").Text = "x"; Ok(d); },
				d => { Get<TextBox>(d, "ZevokPercent").Text = "10"; Ok(d); },
			});
			using (new Answer(d =>
			{
				try { steps.Dequeue()(d); }
				catch (Exception e)
				{
					error = e;
					d.Close();
				}
			}))
				Menu(f, "menuSettings");
			Assert.Empty(steps);
			Assert.Null(error);
			// The accepted values come from the last step. MemLimit still holds x at that OK, and
			// PosLimit keeps its earlier value.
			Assert.Equal(4, f.depth);
			Assert.Equal(5, f.enddepth);
			Assert.Equal(10, f.ZevokPercent);
			Assert.Equal((20 - 16) * 80000, f.PosLimit);

			// Окно, закрытое крестиком, - как Отмена, даже с не числами в полях.
			using (new Answer(d =>
			{
				// Closing the window with the cross changes nothing, even with a non-number typed
				// in.
				Get<TextBox>(d, "MemLimit").Text = "5";
				Get<TextBox>(d, "ZevokPercent").Text = "x";
				Get<TextBox>(d, "NameBox").Text = "Вася";
				d.Close();
			}))
				Menu(f, "menuSettings");
			Assert.Equal((20 - 16) * 80000, f.PosLimit);
			Assert.Equal("Петя", f.GamerName);

			// OK, пока компьютер думает: прежний просчет остановлен, компьютер делает настоящий ход.
			f.depth = 100;
			// OK during a long search must end that search before the dialog returns. The computer
			// then still answers with one move, keeping all 12 side-2 checkers.
			Move(f, 4, 3, 5, 3);
			var thinking = Ai(f);
			Assert.False(thinking.Stopped);
			using (new Answer(Ok))
				Menu(f, "menuSettings");
			Assert.False(Get<System.Threading.Thread>(thinking, "th").IsAlive);
			AwaitComputer(f);
			Assert.Matches(@"^1\. d6 - e6 <-> [a-h][1-8] - [a-h][1-8]$", (string)Moves(f).Items[1]);
			Assert.Equal(12, Count(f.desk, 2, 1, 8, 1, 8));

			// Игра компьютера в одиночку и эндшпиль не теряются.
			Ai(f).OneMode = true;
			Ai(f).endspiele[2] = true;
			using (new Answer(Ok))
				Menu(f, "menuSettings");
			Assert.True(Ai(f).OneMode);
			Assert.True(Ai(f).endspiele[2]);
		}
	}

	[Fact]
	public void AutosaveAfterComputerMove()
	{
		using (var f = Start())
		{
			File.Delete("autosave.crs");
			f.autosave = 1;
			Move(f, 4, 3, 5, 3);
			AwaitComputer(f);
			Assert.True(File.Exists("autosave.crs"));
		}
	}

	// Ставит шашки сторон 1 и 2 в прямоугольники {x1, x2, y1, y2} и возвращает сообщение IsWin.
	static string Outcome(MainForm f, Answer a, int[] one, int[] two)
	{
		// Starts a fresh game, sets endspiele[2], fills the two rectangles, then calls IsWin and
		// returns the first message it raises.
		Call(f, "NewGame", false);
		Ai(f).endspiele[2] = true;
		for (int x = 1; x <= 8; x++)
			for (int y = 1; y <= 8; y++)
				f.desk[x, y, 1] = x >= one[0] && x <= one[1] && y >= one[2] && y <= one[3] ? 1
					: x >= two[0] && x <= two[1] && y >= two[2] && y <= two[3] ? 2 : 0;
		int n = a.Messages.Count;
		Call(f, "IsWin");
		Pump(() => a.Messages.Count > n);
		return a.Messages[n];
	}

	[Fact]
	public void WinLossAndDrawMessages()
	{
		int[] home = { 1, 4, 1, 3 }, far = { 5, 8, 6, 8 }, middle = { 1, 4, 4, 6 };
		using (var f = Start())
		using (var a = new Answer())
		{
			// Side 2 at home with side 1 in the middle is the computer's win. Both sides in the
			// opposite corners is a draw.
			Assert.StartsWith("Мой алгоритм безупречен", Outcome(f, a, middle, home));
			Assert.Equal("Ничья!", Outcome(f, a, far, home));

			// После вашей победы компьютер доигрывает сам.
			Assert.StartsWith("Вы выиграли!", Outcome(f, a, far, middle));
			Assert.True(Get<Timer>(f, "timer").Enabled);
			Pump(() => Moves(f).Items.Count == 2 && Ai(f).Stopped);
			Assert.StartsWith("1. ", (string)Moves(f).Items[1]);
		}
	}

	[Fact]
	public void ComputerAloneFillsTheFarCornerAndStops()
	{
		using (var f = Start())
		using (var a = new Answer())
		{
			// The computer alone plays side 1 with no side-2 checkers, with up to ten minutes to
			// fill the far corner. It then reports its win once and its timer stops, so the next
			// three seconds add no moves.
			Menu(f, "menuStartOne");
			Assert.Equal(0, Count(f.desk, 2, 1, 8, 1, 8));
			Pump(() => a.Messages.Count > 0, 600);
			Assert.StartsWith("Мой алгоритм безупречен", Assert.Single(a.Messages));
			Assert.Equal(12, Count(f.desk, 1, 5, 8, 6, 8));
			Assert.StartsWith("1. ", (string)Moves(f).Items[1]);
			var moves = Moves(f).Items.Count;
			var end = DateTime.Now.AddSeconds(3);
			Pump(() => DateTime.Now > end);
			Assert.Equal(moves, Moves(f).Items.Count);
			Assert.False(Get<Timer>(f, "timer").Enabled);
		}
	}

	[Fact]
	public void AboutShowsProgramName()
	{
		using (var f = Start())
		using (var a = new Answer())
		{
			Menu(f, "menuAbout");
			var about = Assert.IsType<About>(Assert.Single(a.Dialogs));
			Assert.Contains(about.Controls.Cast<Control>(), c => c.Text.Contains("Уголки"));
		}
	}

	[Fact]
	public void ExitWhileComputerThinksEndsTheWindowAndTheSearch()
	{
		// The form runs under its own Application.Run, so menuExit has a real message loop to end.
		// The move made from Shown starts a search that must still be running when Exit is chosen.
		Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
		var f = new MainForm();
		bool thinking = false;
		f.Shown += (s, e) =>
		{
			Move(f, 4, 3, 5, 3);
			thinking = !Ai(f).Stopped;
			Menu(f, "menuExit");
		};
		bool late = false;
		// The watchdog ends the loop after 30 seconds if Exit did not, and sets late to record it.
		var watchdog = new Timer { Interval = 30000, Enabled = true };
		watchdog.Tick += (s, e) => { late = true; Application.ExitThread(); };
		Application.Run(f);
		watchdog.Dispose();
		Assert.False(late);
		Assert.True(thinking);
		Assert.True(f.IsDisposed);
		// Exit must also stop the search and leave its thread finished.
		Assert.True(Ai(f).Stopped);
		Assert.False(Get<System.Threading.Thread>(Ai(f), "th").IsAlive);
	}
}
