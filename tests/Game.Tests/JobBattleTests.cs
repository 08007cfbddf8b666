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
}
