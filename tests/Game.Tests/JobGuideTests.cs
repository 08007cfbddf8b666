using Xunit;

// The lobby step guide's job, as a user runs it (see GameSession).
public class JobGuideTests
{
	// An account that has played the tutorial and chosen its car, but not the guide, reaches the
	// main menu; the guide shows step 1's dialog (SystemGuidance row 1, over the main menu's myCarbtn);
	// clicking the pointed button shows the next step (over the window it opens), which saves step 1 on the server.
	[Fact]
	public void NewPlayerFollowsTheGuideFromTheMainMenuAndItsStepIsSaved()
	{
		using (GameSession s = new GameSession()) {
			s.server.AddFriends("demo", "rookie");   // made as an account that has played before: tutorial and car done
			int at = s.LoginToMainMenu("rookie");
			at = s.WaitFor("lblExplain \"点击【我的车辆】，看看你的碰碰车。\"", at);
			s.Type("click myCarbtn");
			s.WaitFor("lblExplain \"点击【车辆升级】，用金币让碰碰车更强大！\"", at);
			// Step 1, child 2 saves step * 1000 + child (c2s_guide_step), which the next login sends back.
			PlayerRecord p = s.server.Account("rookie");
			Assert.True(GameSession.Until(() => p.guide == 1002));
		}
	}
}
