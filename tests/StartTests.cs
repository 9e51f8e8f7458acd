/*
 * Checks that a new driver shows the title after 60 frames.
 */
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void StartShowsTitle()
		{
			GameDriver game = new GameDriver();
			game.Frames(60);
			Assert.IsType<form.TitleForm>(game.Top);
		}
	}
}
