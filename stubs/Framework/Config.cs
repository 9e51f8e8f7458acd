// Stand-in for bririlin.common.cfg.Config: the build switches of the framework (this is the trial build).
namespace bririlin.common.cfg
{
	public static class Config
	{
		public const bool TRIAL_VERSION = true;
		public const bool DEBUG = false;
		public const bool DEBUG_CMD = false;
		public const bool DEBUG_MONEYUP = false;
		public const bool PRINT = false;
	}
}
