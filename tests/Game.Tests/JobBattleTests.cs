using Xunit;

// The battle group's jobs, as a user runs them (see GameSession).
public class JobBattleTests
{
	// A new account plays the tutorial battle through its steps (dialogs clicked away, the
	// joystick dragged to the target point, the ram into the enemy car, the skill, the treasure box picked
	// up and its skill used), then chooses its first car and name, and the main menu shows them.
	[Fact]
	public void NewAccountPlaysTheTutorialThenChoosesItsFirstCar()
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
			// Step 3: drive to the target point (ahead, a little to the right).
			at = s.WaitFor("lblExplain \"驾驶碰碰车开到前方的目标点。\"", at);
			s.Type("drag EasyTouchZone 40 100 120");
			at = s.WaitFor("lblDialog2 \"很好！接下来学习攻击。\"", at);
			s.Type("click ConfirmBtn");
			// Step 5: the enemy car appears ahead; the ram button hits it.
			at = s.WaitFor("lblExplain \"点击冲撞按钮，撞向敌方碰碰车。\"", at);
			s.Type("wait 40");
			s.Type("press btnMomentMove");
			s.Type("release btnMomentMove");
			at = s.WaitFor("lblExplain \"点击技能按钮，向敌人释放技能。\"", at);
			s.Type("wait 40");
			s.Type("press btnSpecialSkill2");
			s.Type("release btnSpecialSkill2");
			at = s.WaitFor("lblDialog2 \"干得漂亮！场上的宝箱里有特殊技能。\"", at);
			s.Type("click ConfirmBtn");
			// Step 8: the box appears ahead; driving into it gives its skill (question_box 3: skill 102) to the third button.
			at = s.WaitFor("lblExplain \"开过去吃掉前方的宝箱。\"", at);
			s.Type("wait 40");
			s.Type("drag EasyTouchZone 0 100 40");
			at = s.WaitFor("lblExplain \"点击宝箱技能按钮，打败敌人。\"", at);
			at = s.WaitFor("SpecialSkill3Name \"飞弹\"", at);
			s.Type("wait 40");
			s.Type("press btnSpecialSkill3");
			s.Type("release btnSpecialSkill3");
			at = s.WaitFor("Label \"恭喜你完成了新手训练！\"", at);
			s.Type("click OverConfirmBtn");
			// The first car (select_rolecar_info), turned to the next one, a name typed, confirmed.
			at = s.WaitFor("UIRoleCarSelectView(Clone)", at);
			at = s.WaitFor("lblskillname \"飞弹\"", at);
			s.Type("click rightbtn");
			at = s.WaitFor("lblskillname \"护盾\"", at);
			s.Type("type m_uiInput 小车手");
			s.Type("click confirmbtn");
			at = s.WaitFor("UIMainMenuView(Clone)", at);
			s.WaitFor("lblplayername \"小车手\"", at);
			PlayerRecord p = s.server.Account("newbie");
			Assert.Equal(1002, p.carid);
			Assert.Equal(new[] { 1 }, p.FindCar(1002).fittings);   // the driver (fitting 1, role 1)
		}
	}

	// The timed-mode button, a ranked match (the wait screen, then the server's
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
			// The reward of the player's rank (GameServer.Battle RankGold), as the server paid it.
			int reward = s.WaitFor("UIBattleRewardView(Clone)", at);
			s.WaitFor("lblnum \"X", reward);
			int won = s.server.Account("demo").gold - 1000;
			Assert.Contains(won, new[] { 100, 60, 30 });
			at = s.WaitFor("lb_BtnName \"继续\"", reward);
			s.WaitFor("lblnum \"X" + won + "\"", at);
			s.Type("click Btn_exit");
			at = s.WaitFor("UIGameOverpanel(Clone)", at);
			s.WaitFor("personalsp_rank sprite=paihangbang_shuzi03", at);
			s.Type("click Btn_exit");
			at = s.WaitFor("UIMainMenuView(Clone)", at);
			s.WaitFor("Lb_Gold \"" + (1000 + won) + "\"", at);
			Assert.Equal(1000 + won, s.server.Account("demo").gold);
		}
	}

	// In a ranked battle the player drives out of the arena (map boundary), the car falls out
	// (c2s_cardie → 10021), the resurrection window counts down, and the car is back (c2s_syn_resurrection → 10023).
	// No computer cars: a car that touched the player's within 3 s would be credited with the fall.
	[Fact]
	public void CarThatFallsOutOfTheArenaIsResurrectedAfterTheCountdown()
	{
		using (GameSession s = new GameSession()) {
			s.server.BattleSeconds = 60;
			s.server.RankedAICars = 0;
			int at = s.LoginToMainMenu();
			s.Type("click timedmodebtn");
			at = s.WaitFor("Btn_personal [button]", at);
			s.Type("click Btn_personal");
			// Under a minute left: the start's countdown is over and the car can move.
			at = s.WaitFor("Lb_countdown \"00:", at);
			s.Type("drag EasyTouchZone 0 100 2000");
			at = s.WaitFor("UIResurgenceView(Clone)", at);
			s.Type("release EasyTouchZone");
			at = s.WaitFor("lb_accident \"demo意外死亡了\"", at);
			at = s.WaitFor("lb_resurgence \"1\"", at);
			// Back in the battle: the window is gone and the battle's buttons are there again.
			s.WaitFor("quitbureaubtn [button]", at);
		}
	}
}
