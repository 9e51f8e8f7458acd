// Stand-in for the framework's sound player (bririlin.unity.sound): no audio; every call is recorded in Sound.calls_ ("SE 10", "BGM 5", "JINGLE 8", "STOPBGM", "BGMVOL 3", "SEVOL 3").
using System.Collections.Generic;

namespace bririlin.unity.sound
{
	public static class Sound
	{
		public static readonly List<string> calls_ = new List<string>();
		public static int bgm_ = -1;
		public static int bgmVolume_ = 3;
		public static int seVolume_ = 3;

		public static void PlaySe(int id) { calls_.Add("SE " + id); }
		public static void PlayBgm(int id) { bgm_ = id; calls_.Add("BGM " + id); }
		public static void PlayJingle(int id) { calls_.Add("JINGLE " + id); }
		public static void StopBgm() { bgm_ = -1; calls_.Add("STOPBGM"); }
		public static void SetBgmVolume(int v) { bgmVolume_ = v; calls_.Add("BGMVOL " + v); }
		public static void SetSeVolume(int v) { seVolume_ = v; calls_.Add("SEVOL " + v); }
	}
}
