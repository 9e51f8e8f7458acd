// Stand-in for the framework's sound player (bririlin.unity.sound): no audio; every call is recorded in Sound.calls_ ("SE 10", "BGM 5", "JINGLE 8", "STOPBGM").
using System.Collections.Generic;

namespace bririlin.unity.sound
{
	public static class Sound
	{
		public static readonly List<string> calls_ = new List<string>();
		public static int bgm_ = -1;

		public static void PlaySe(int id) { calls_.Add("SE " + id); }
		public static void PlayBgm(int id) { bgm_ = id; calls_.Add("BGM " + id); }
		public static void PlayJingle(int id) { calls_.Add("JINGLE " + id); }
		public static void StopBgm() { bgm_ = -1; calls_.Add("STOPBGM"); }
	}
}
