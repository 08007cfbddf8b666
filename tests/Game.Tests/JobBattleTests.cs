using Xunit;

// The battle group's jobs, as a user runs them (see GameSession).
public class JobBattleTests
{
	// Job 3: a new account enters the tutorial battle; its dialog steps follow the typed clicks.
	[Fact]
	public void NewAccountEntersTheTutorialAndItsDialogsFollowTheClicks()
	{
		using (GameSession s = new GameSession()) {
			int at = s.WaitFor("Accountnumber input=\"\"");
			s.Type("type Accountnumber newbie");
			s.Type("type Password secret");
			s.Type("click LoginBtn");
			// The tutorial map from map_info 200101, and step 1's dialog (GuidanceConfig) with its confirm button.
			at = s.WaitFor("_lblMapName \"新手训练场\"", at);
			at = s.WaitFor("lblDialog2 \"欢迎来到碰碰车训练场！我来教你驾驶碰碰车。\"", at);
			s.Type("click ConfirmBtn");
			at = s.WaitFor("lblDialog2 \"拖动左下角的摇杆可以驾驶碰碰车，松开就会停下。\"", at);
			s.Type("click ConfirmBtn");
			// Step 3 hands over the driving: a hint instead of the dialog.
			s.WaitFor("lblExplain \"驾驶碰碰车开到前方的目标点。\"", at);
		}
	}

	// Jobs 31, 32, 37, 40, 39: the timed-mode button, a ranked match (the wait screen, then the server's
	// cars fill it), the battle's countdown to the time limit, the reward of the rank, the result table,
	// and leaving for the main menu with the gold won.
	[Fact]
	public void RankedBattleFromTheTimedModeButtonToTheResultAndBackToTheMenu()
	{
		using (GameSession s = new GameSession()) {
			s.server.BattleSeconds = 5;
			int at = s.LoginToMainMenu();
			s.Type("click timedmodebtn");
			at = s.WaitFor("Btn_personal [button]", at);
			s.Type("click Btn_personal");
			at = s.WaitFor("UIMatchingView(Clone)", at);
			at = s.WaitFor("lb_mename \"demo\"", at);
			at = s.WaitFor("UIBattlepanel(Clone)", at);
			at = s.WaitFor("Lb_countdown \"00:0", at);
			// No one scored: the entry order ranks the player first, 100 gold (GameServer.Battle RankGold).
			at = s.WaitFor("lblnum \"X100\"", at);
			at = s.WaitFor("lb_BtnName \"继续\"", at);
			s.Type("click Btn_exit");
			at = s.WaitFor("UIGameOverpanel(Clone)", at);
			s.WaitFor("personalplayername_friends \"电脑2\"\n              personalsp_rank sprite=paihangbang_shuzi03", at);
			s.Type("click Btn_exit");
			at = s.WaitFor("UIMainMenuView(Clone)", at);
			s.WaitFor("Lb_Gold \"1100\"", at);
			Assert.Equal(1100, s.server.Account("demo").gold);
		}
	}
}
