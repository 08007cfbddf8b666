using Xunit;

// Battles that the shipped data broke, as users run them: a car whose skills name their effects
// (skill.txt, Effect.txt), and the team mode's driver models (AssetBundles/roleobj).
public class JobDataTests
{
	// With car 1002 (闪电车, skills 2001/2101) the ranked battle counts down, starts and runs to its time limit.
	[Fact]
	public void RankedBattleWithTheLightningCarCountsDownAndStarts()
	{
		using (GameSession s = new GameSession()) {
			s.server.BattleSeconds = 5;
			PlayerRecord p = s.server.Account("demo");
			p.AddCar(1002, 1);
			p.carid = 1002;
			int at = s.LoginToMainMenu();
			s.Type("click timedmodebtn");
			at = s.WaitFor("Btn_personal [button]", at);
			s.Type("click Btn_personal");
			at = s.WaitFor("MomentMoveName \"冲锋\"", at);
			at = s.WaitFor("icongo sprite=icon_go", at);
			at = s.WaitFor("Lb_countdown \"00:0", at);
			s.WaitFor("lb_BtnName \"继续\"", at);
		}
	}

	// In a team room the host and the friend it invited start the team battle; it counts
	// down and starts on both clients (each loads the driver models of both teams), both see the team's rank
	// and reward, and the host's result window lists the team.
	[Fact]
	public void TeamBattleStartsOnBothClientsAndReachesItsResult()
	{
		using (GameSession host = new GameSession())
		using (GameSession mate = new GameSession(host.server)) {
			host.server.BattleSeconds = 5;
			host.server.AddFriends("demo", "lily");
			int h = host.LoginToMainMenu();
			int m = mate.LoginToMainMenu("lily");
			host.Type("click timedmodebtn");
			h = host.WaitFor("Btn_team [button]", h);
			host.Type("click Btn_team");
			h = host.WaitFor("lblPlayerName \"lily\"", h);
			host.Type("click invitationBtn");
			m = mate.WaitFor("Btn_accept [button]", m);
			mate.Type("click Btn_accept");
			h = host.WaitFor("HeadPortraitItemList[1]\n        HeadPortrait sprite=head_1_middle\n        lblPlayerName \"lily\"", h);
			host.Type("click beganBtn");
			h = host.WaitFor("icongo sprite=icon_go", host.WaitFor("UIBattlepanel(Clone)", h));
			m = mate.WaitFor("icongo sprite=icon_go", mate.WaitFor("UIBattlepanel(Clone)", m));
			h = host.WaitFor("TeamRank\n", h);
			m = mate.WaitFor("TeamRank\n", m);
			host.Type("click Btn_confirm");
			mate.Type("click Btn_confirm");
			h = host.WaitFor("lb_BtnName \"继续\"", h);
			m = mate.WaitFor("lb_BtnName \"继续\"", m);
			host.Type("click Btn_exit");
			h = host.WaitFor("UIGameOverpanel(Clone)", h);
			// The team panel's table lists both players.
			host.WaitFor("teamplayername_friends \"lily\"", h);
			host.WaitFor("teamplayername_friends \"demo\"", h);
		}
	}
}
