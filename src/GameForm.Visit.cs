/*
 * Opens visitors over the office screen while it is the topmost form, no state is active and no
 * exploration is running. A merchant is checked first, from a six-month counter kept in the save
 * ints; a merchant visit ends the frame. Otherwise, once the magazine in production has run long
 * enough in the writing phase, a challenge form is opened for one random eligible reporter, with a
 * random parameter index. The chosen reporter's id is stored in the save data before the request
 * event runs.
 */
using java.lang;
using java.util;
using game;
using data;
using main;

namespace form
{
	/// <summary>
	/// ゲーム画面：事務所への来訪。出入りの業者（店 TYPE_SHOP、あいさつは店の Init のイベント 182/183）と、
	/// 雑誌の制作中に記者が申し出るパラメータアップの挑戦（TYPE_CHALLENGE、イベント 181）
	/// </summary>
	public partial class GameForm
	{
		/// <summary>
		/// Example: with the last visit in month 10, a merchant can come again in month 16.
		/// </summary>
		private const int MERCHANT_MONTHS = 6;				// 業者が来る間隔（月）
		private const int CHALLENGE_FRAMES = 200;			// 執筆が始まってから挑戦者が来るまで（Magazine.challengeFrame_）

		// 事務所の画面がいちばん上の時だけ来る（Update から）
		private void UpdateVisit()
		{
			if (state_ != 0 || apdat_.exploreMode_ != (int)ExploreMode.NON || !apdat_.IsTopForm(this))
			{
				return;
			}
			int[] ints = apdat_.save_.ints;
			// 業者：前に来た月（SAVEI_UPDATEITEM_WAIT）から MERCHANT_MONTHS か月たち、売る品があれば
			if (ints[AppData.SAVEI_PROGRESS_MONTH] >= ints[AppData.SAVEI_UPDATEITEM_WAIT] + MERCHANT_MONTHS)
			{
				// The wait month is reset as soon as the interval passes, even when no item
				// qualifies, so the next check is another six months away.
				ints[AppData.SAVEI_UPDATEITEM_WAIT] = ints[AppData.SAVEI_PROGRESS_MONTH];
				for (int i = 0; i < apdat_.itemData_.Length; i++)
				{
					ItemData item = apdat_.itemData_[i];
					// One matching item is enough to push the shop; the form is not told which
					// item matched.
					if (item.category_ == 0 && item.Check(4) && item.state_ == 1 && (item.CheckBuyInfinity() || item.GetStock() <= 0))
					{
						Push(new SubForm(SubForm.TYPE_SHOP));
						return;
					}
				}
			}
			// 挑戦者：執筆中（featureProcess_ 1）、席で働いていて、この号でまだ挑戦していない記者
			Magazine making = apdat_.magazine_;
			// Leaves when nothing is being made, the feature is not in writing, a phase is
			// reserved, or the frame count is still below the threshold.
			if (making == null || making.featureProcess_ != 1 || making.phaseResearve_ != -1 || making.challengeFrame_ < CHALLENGE_FRAMES)
			{
				return;
			}
			Vector candidates = new Vector();
			for (int i = 0; i < apdat_.characters_.Length; i++)
			{
				Character chara = apdat_.characters_[i];
				Human human = apdat_.SearchHuman(chara.id_);
				// A reporter qualifies only if employed (state 2), not assigned to exploring,
				// seated at a desk, and the company can pay the challenge cost.
				if (chara.state_ != 2 || chara.CheckExplorer() || human == null || human.state_ != Human.STATE_SIT || !apdat_.CheckMoney(chara.GetChallengeCost()))
				{
					continue;
				}
				bool done = false;
				for (int j = 0; j < making.challengeLog_.Size(); j++)
				{
					// Each log entry is an int array whose first element is the reporter id; any
					// match marks the reporter as already challenged this issue.
					done |= ((int[])making.challengeLog_.ElementAt(j))[0] == chara.id_;
				}
				if (!done)
				{
					candidates.AddElement(chara);
				}
			}
			if (candidates.Size() == 0)
			{
				return;
			}
			SubForm challenge = new SubForm(SubForm.TYPE_CHALLENGE);
			challenge.chara_ = (Character)candidates.ElementAt(main.Util.Random(candidates.Size()));
			challenge.magazine_ = making;
			challenge.value1_ = main.Util.Random(3);
			// The id is saved before ExecEvent so the event can know who is talking.
			ints[AppData.SAVEI_TALK_CHARA] = challenge.chara_.id_;
			// The argument is tab-separated, matching how LT splits string arguments into
			// placeholders <0> and <1>.
			apdat_.ExecEvent(AppData.EVENT_CHALLENGE_REQUEST, challenge.chara_.name_ + "\t" + Magazine.PARAMNAMES[challenge.value1_]);
			// While this form is on screen, IsTopForm fails for GameForm, so no second visitor is
			// picked.
			apdat_.PushForm(challenge);
		}
	}
}
