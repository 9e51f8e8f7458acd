using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using bririlin.unity.ui;
using bririlin.unity.util;
using Xunit;

// The game keeps its state in singletons (FormManager, Canvas, AppData): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Runs the game like stubs/UnityHost: one main.GameMain.Frame per frame on a SCREEN_W x SCREEN_H image,
	/// with the keys, taps and typed text given before. Saves go into a fresh temp directory.
	/// </summary>
	public sealed class GameDriver
	{
		readonly Image screen_ = new Image(main.GameMain.SCREEN_W, main.GameMain.SCREEN_H);
		readonly Graphics g_;
		readonly List<int> keys_ = new List<int>();
		bool touched_;
		int touchX_, touchY_;

		public GameDriver()
		{
			RecordStore.Directory = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			// 乱数を固定して、毎回同じ展開にする
			typeof(main.Util).GetField("random_", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, new Random(1));
			g_ = screen_.GetGraphics();
			Restart();
		}

		/// <summary>The program starts again (the saves stay).</summary>
		public void Restart()
		{
			FormManager.GetInstance().RemoveAllForms();
			Ended = false;
		}

		/// <summary>Runs n frames; stops early when the program has ended (no form left), as the host does.</summary>
		public void Frames(int n)
		{
			for (; n > 0 && !Ended; n--) {
				Canvas.GetInstance().BeginFrame(keys_, touched_, touchX_, touchY_);
				keys_.Clear();
				touched_ = false;
				Graphics.ClearDrawn();
				g_.Reset();
				main.GameMain.Frame(g_);
				Ended = FormManager.GetInstance().GetFormsNum() == 0;
			}
		}

		/// <summary>The program has ended (quit); Restart() starts it again.</summary>
		public bool Ended { get; private set; }

		/// <summary>Presses the key (Canvas.KEY_*) in the next frame and runs a few frames.</summary>
		public void Key(int code, int frames = 5)
		{
			keys_.Add(code);
			Frames(frames);
		}

		/// <summary>the date n frames before the end of (year, month, week)</summary>
		public void SetDate(int year, int month, int week, int framesLeft)
		{
			int[] ints = Apdat.save_.ints;
			ints[main.AppData.SAVEI_YEAR] = year;
			ints[main.AppData.SAVEI_MONTH] = month;
			ints[main.AppData.SAVEI_WEEK] = week;
			ints[main.AppData.SAVEI_TIME] = main.AppData.TIME_WEEK - main.AppData.FRAME_TIME * framesLeft;
		}

		/// <summary>ゲームメニュー（種類 2）の row 番目、その下のメニューの sub 番目を選ぶ</summary>
		public void Menu(int row, int sub)
		{
			Key(Canvas.KEY_SOFT1, 10);
			for (int i = 0; i < row; i++) Key(Canvas.KEY_DOWN, 2);
			Key(Canvas.KEY_ENTER, 10);
			for (int i = 0; i < sub; i++) Key(Canvas.KEY_DOWN, 2);
			Key(Canvas.KEY_ENTER, 10);
		}

		/// <summary>Taps at screen coordinates in the next frame and runs a few frames.</summary>
		public void Touch(int x, int y, int frames = 5)
		{
			touched_ = true;
			touchX_ = x;
			touchY_ = y;
			Frames(frames);
		}

		/// <summary>The answer to the next text-input panel (null = cancel).</summary>
		public void Type(string text)
		{
			Canvas.GetInstance().TypeText(text);
		}

		public FormBase Top => FormManager.GetInstance().GetTopForm();

		/// <summary>The SubForm type on top, -1 if the top form is no SubForm.</summary>
		public int TopType => Top is form.SubForm f ? f.type_ : -1;

		public main.AppData Apdat => main.AppData.GetInstance();

		/// <summary>From the title (no save yet): new game with the two names, up to the play screen.</summary>
		public void NewGame(string town, string magazine)
		{
			Frames(60);
			Key(Canvas.KEY_ENTER);				// はじめから
			Key(Canvas.KEY_ENTER, 1);			// あなたの町
			Type(town);
			Frames(5);
			Key(Canvas.KEY_DOWN);
			Key(Canvas.KEY_ENTER, 1);			// 雑誌の名前
			Type(magazine);
			Frames(5);
			Key(Canvas.KEY_DOWN);
			Key(Canvas.KEY_ENTER, 30);			// ゲームをスタートする
		}

		/// <summary>From the title: a new game in みどり町 with the magazine's name, the opening talk closed.</summary>
		public static GameDriver Start(string magazine)
		{
			GameDriver game = new GameDriver();
			game.NewGame("みどり町", magazine);
			game.CloseTalks();
			return game;
		}

		/// <summary>Hired without the hiring steps (ReporterTests runs those); runs until seated.</summary>
		public data.Character Employ(int id)
		{
			data.Character chara = Apdat.characters_[id];
			chara.ChangeState(2);
			Frames(200);
			CloseTalks();
			return chara;
		}

		/// <summary>Pages through talk and message windows, reading every page; the text of all pages (wrapped lines joined).</summary>
		public string ReadTalks()
		{
			string text = "";
			for (int i = 0; i < 30 && (TopType == 0 || TopType == 1); i++) {
				Frames(60);
				text += string.Join("", Strings) + "|";
				Key(Canvas.KEY_ENTER);
			}
			return text;
		}

		/// <summary>Pages through talk and message windows (SubForm 0 and 1) until none is on top.</summary>
		public void CloseTalks(int max = 100)
		{
			for (; max > 0 && (TopType == 0 || TopType == 1); max--) {
				Key(Canvas.KEY_ENTER);
			}
		}

		/// <summary>The strings drawn in the last frame.</summary>
		public List<string> Strings => Graphics.drawn_.Select(d => d.text_).ToList();

		/// <summary>The strings drawn in the last frame, joined with |.</summary>
		public string Screen => string.Join("|", Strings);

		public long Money => Apdat.save_.lngs[main.AppData.SAVEL_MONEY];
	}
}
