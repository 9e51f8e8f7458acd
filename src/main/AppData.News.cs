/*
 * Keeps a rolling list of news entries in three parallel arrays (type, title, dated text) holding
 * at most NEWS_MAX entries. It also builds a SubForm 14 window that lists the dated texts newest
 * first and derives its page count from the laid-out text height.
 */
using System;
using bririlin.unity.ui;
using form;

namespace main
{
	/// <summary>
	/// AppData：ＴＭ通信。事務所のお知らせ（ポップアップ）を日付つきで残し、お知らせバーに最新の見出しを出し、
	/// SubForm 14 で新しい順に読ませる。
	/// </summary>
	public partial class AppData {
		public const int NEWS_MAX = 30;						// 残すお知らせの数
		private const int NEWS_PAGE_HEIGHT = 18 * 6;		// SubForm 14 の１頁（18 ドットの行が 6 行）

		// お知らせを残す（古いものから消える）
		public void AddNews(int type, string title)
		{
			// Keeps at most NEWS_MAX - 1 of the newest old entries, so the list never exceeds
			// NEWS_MAX after the new one is added; e.g. with 30 stored, keep is 29, from is 1, and
			// the oldest entry is dropped. All three arrays are rebuilt together so they stay the
			// same length.
			int keep = Math.Min(newsTitles_.Length, NEWS_MAX - 1);
			int from = newsTitles_.Length - keep;
			int[] types = new int[keep + 1];
			String[] titles = new String[keep + 1];
			String[] texts = new String[keep + 1];
			Array.Copy(newsTypes_, from, types, 0, keep);
			Array.Copy(newsTitles_, from, titles, 0, keep);
			Array.Copy(newsTexts_, from, texts, 0, keep);
			types[keep] = type;
			titles[keep] = title;
			texts[keep] = MyFormBase.LT("<0>年<1>月<2>週 ", (save_.ints[SAVEI_YEAR] + 1) + "\t" + (save_.ints[SAVEI_MONTH] + 1) + "\t" + (save_.ints[SAVEI_WEEK] + 1)) + title;
			newsTypes_ = types;
			newsTitles_ = titles;
			newsTexts_ = texts;
		}

		// ＴＭ通信のウィンドウ（新しい順）
		public SubForm MakeNewsForm()
		{
			SubForm f = new SubForm(14);
			f.textLay_ = new TextLayout();
			f.textLay_.SetSize(150f, NEWS_PAGE_HEIGHT);
			f.textLay_.SetLineSpace(6);
			f.textLay_.SetColor(COLOR_FONT_BLACK);
			String text = "";
			for (int i = newsTexts_.Length - 1; i >= 0; i--) {
				text += newsTexts_[i] + "\n";
			}
			f.textLay_.SetText(text);
			f.textLay_.Flush();
			// Rounds (height + 6) up to whole pages, with at least one page; e.g. height 102 gives
			// 215 / 108 = 1 page, and height 103 gives 216 / 108 = 2 pages.
			f.pagesNum_ = Math.Max(1, (f.textLay_.GetHeight() + 6 + NEWS_PAGE_HEIGHT - 1) / NEWS_PAGE_HEIGHT);
			return f;
		}
	}
}
