/*
 * High-score form; it only registers under the rank form id.
 */
using main;

namespace form
{
	/// <summary>
	/// ハイスコア画面（正式版のみ。体験版ではシステムメニューがメッセージを出すので開かれない）
	/// </summary>
	public class RankForm : MyFormBase {
		public RankForm() : base(AppData.FORMID_RANK) {
		}
	}
}
