using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Thread = System.Threading.Thread;
using System.Windows.Forms;
using corner;
using Xunit;

// Окна и текущая папка общие: тесты идут по одному.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Ui
{
	/// <summary>
	/// Instance members only; static fields and methods are not found.
	/// </summary>
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

	// Главное окно, как его создает Main, из папки с corner.exe и картинками.
	public static MainForm Start()
	{
		Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
		// The save folder must exist; after Start the current directory ends in save.
		Directory.CreateDirectory("save");
		var f = new MainForm();
		f.Show();
		f.depth = 3; // как после настроек: быстрый просчет
		return f;
	}

	public static object Call(object o, string name, params object[] args)
	{
		// Rethrows the method's own exception instead of reflection's wrapper.
		try { return o.GetType().GetMethod(name, All).Invoke(o, args); }
		catch (TargetInvocationException e) { throw e.InnerException; }
	}

	// Пункт меню или кнопка окна.
	public static void Menu(MainForm f, string item)
	{
		var o = Get<object>(f, item);
		// Only menu items and buttons are handled; any other field type fails the cast.
		if (o is MenuItem m) m.PerformClick(); else ((Button)o).PerformClick();
	}

	public static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, All).GetValue(o);

	public static Turn Ai(MainForm f) => Get<Turn>(f, "aiturn");

	/// <summary>
	/// A copy, so later moves do not change the snapshot.
	/// </summary>
	public static int[,,] Desk(MainForm f) => (int[,,])f.desk.Clone();

	public static ListBox Moves(MainForm f) => Get<ListBox>(f, "listBox2");

	// Щелчок левой кнопкой по клетке (x, y) доски.
	public static void Click(MainForm f, int x, int y) =>
		Call(f, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 30 + 64 * (x - 1) + 32, 30 + 64 * (y - 1) + 32, 0));

	public static void Move(MainForm f, int x1, int y1, int x2, int y2)
	{
		// Each click lands on the cell centre, 30 + 64 * (x - 1) + 32 px; cell (2, 1) is at (126,
		// 62).
		Click(f, x1, y1);
		Click(f, x2, y2);
	}

	// Крутит очередь сообщений, пока не выполнится условие.
	public static void Pump(Func<bool> until, int seconds = 120)
	{
		var end = DateTime.Now.AddSeconds(seconds);
		while (!until())
		{
			Assert.True(DateTime.Now < end, "не дождались");
			// WinForms timers, the computer's move and Answer's ticks run only while messages are
			// pumped on this thread.
			Application.DoEvents();
			Thread.Sleep(10);
		}
	}

	// Ждет, пока компьютер сходит.
	public static void AwaitComputer(MainForm f) =>
		Pump(() => Ai(f).Stopped && !Get<Timer>(f, "StopTimer").Enabled);
}

// Отвечает на модальные окна: текст сообщений записывает и закрывает их, остальные отдает act.
sealed class Answer : IDisposable
{
	public readonly List<string> Messages = new List<string>();
	public readonly List<Form> Dialogs = new List<Form>();
	/// <summary>
	/// A WinForms timer also ticks inside a modal dialog's own loop, so it can answer dialogs that
	/// Menu opens and waits on.
	/// </summary>
	readonly Timer timer = new Timer { Interval = 50 };

	public Answer(Action<Form> act = null)
	{
		timer.Tick += (s, e) =>
		{
			// A copy, because closing a form changes OpenForms while it is being enumerated.
			foreach (Form f in new ArrayList(Application.OpenForms))
			{
				if (!f.Modal || !f.Visible) continue;
				// Only message box forms have this field; their text is recorded and they are
				// never passed to act.
				var text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				if (text != null)
				{
					Messages.Add((string)text.GetValue(f));
					f.Close();
					continue;
				}
				Dialogs.Add(f);
				(act ?? (d => d.Close()))(f);
			}
		};
		timer.Start();
	}

	// Выбор файла в диалоге сохранения или открытия.
	public static Action<Form> File(FileDialog dlg, string name) => form =>
	{
		const BindingFlags own = BindingFlags.NonPublic | BindingFlags.Instance;
		// Папка файла, как ее выбрал бы игрок: Mono открывает диалог в последней папке из ~/.mono/mwf_config,
		// а если ее уже нет, то в ~/Desktop, и без такой папки кнопка сохранения показывает сообщение изнутри этого таймера.
		var view = typeof(FileDialog).GetField("mwfFileView", own).GetValue(dlg);
		view.GetType().GetMethod("ChangeDirectory", new[] { typeof(object), typeof(string) }).Invoke(view, new object[] { null, Path.GetDirectoryName(name) });
		((Control)typeof(FileDialog).GetField("fileNameComboBox", own).GetValue(dlg)).Text = name;
		((Button)typeof(FileDialog).GetField("openSaveButton", own).GetValue(dlg)).PerformClick();
	};

	public void Dispose() => timer.Stop();
}
