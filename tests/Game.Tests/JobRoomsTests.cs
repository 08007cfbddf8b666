using System.IO;
using Xunit;

// The room jobs as users run them: the team room with an invited friend, the entertainment rooms,
// the gold mode and the career chapters; each ends where the battle starts (10012: the battle scene loads), but the
// chapter's star box.
public class JobRoomsTests
{
	[Fact]
	public void TeamRoomInvitesAFriendWhoJoinsThenTheHostLeaves()
	{
		using (GameSession host = new GameSession())
		using (GameSession mate = new GameSession(host.server)) {
			host.server.AddFriends("demo", "lily");
			int h = host.LoginToMainMenu();
			int m = mate.LoginToMainMenu("lily");

			host.Type("click timedmodebtn");
			h = host.WaitFor("Btn_team [button]", h);
			host.Type("click Btn_team");
			h = host.WaitFor("UIRoomMatchingView(Clone)", h);
			host.WaitFor("lblPlayerName \"demo\"", h);
			// The friend list comes from the server: lily is online and idle, so she can be invited.
			h = host.WaitFor("lblOnlineNumber \"1/1\"", h);
			h = host.WaitFor("lblPlayerName \"lily\"", h);
			host.Type("click invitationBtn");
			h = host.WaitFor("HasInvitedBtn", h);

			m = mate.WaitFor("UIRoomPromptboxView(Clone)", m);
			mate.WaitFor("lblplayername \"demo\"", m);
			mate.WaitFor("lbmodel \"3对3\"", m);
			mate.Type("click Btn_accept");
			m = mate.WaitFor("UIRoomMatchingView(Clone)", m);
			mate.WaitFor("lblPlayerName \"lily\"", m);
			// The host's room shows both members (the second slot, no host mark).
			h = host.WaitFor("HeadPortraitItemList[1]\n        HeadPortrait sprite=head_1_middle\n        lblPlayerName \"lily\"", h);

			// The host leaves: the room is dissolved and lily is told so.
			host.Type("click CloseBtn");
			host.WaitFor("UIMainMenuView(Clone)", h);
			m = mate.WaitFor("房主已离开，房间已解散。", m);
			mate.WaitFor("UIMainMenuView(Clone)", m);
		}
	}

	[Fact]
	public void TeamRoomInvitationRefusedTellsTheHost()
	{
		using (GameSession host = new GameSession())
		using (GameSession mate = new GameSession(host.server)) {
			host.server.AddFriends("demo", "lily");
			int h = host.LoginToMainMenu();
			int m = mate.LoginToMainMenu("lily");
			host.Type("click timedmodebtn");
			h = host.WaitFor("Btn_team [button]", h);
			host.Type("click Btn_team");
			h = host.WaitFor("lblPlayerName \"lily\"", h);
			host.Type("click invitationBtn");
			m = mate.WaitFor("Btn_refuse [button]", m);
			mate.Type("click Btn_refuse");
			host.WaitFor("lily拒绝了你的邀请。", h);
		}
	}

	[Fact]
	public void EntertainmentRoomSeatsChangesMapAndTheHostStarts()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			s.Type("click entertainmentbtn");
			at = s.WaitFor("mode2v2Btn [button]", at);
			s.Type("click mode2v2Btn");
			at = s.WaitFor("ModeType \"2v2组队\"", at);
			s.WaitFor("lblDescMap \"娱乐场·草地\"", at);
			s.WaitFor("UpHead[0] [button]\n          nonone\n            HeadPortrait sprite=head_1_middle\n            lblPlayerName \"demo\"\n            householder \"房主\"", at);
			s.WaitFor("UpHead[2]\n          none", at);

			s.Type("click switchoverBtn");
			at = s.WaitFor("lblDescMap \"娱乐场·冰面\"", at);
			// An empty seat of the other team: the host moves there.
			s.Type("click BottomHead[0]");
			at = s.WaitFor("BottomHead[0] [button]\n          nonone\n            HeadPortrait sprite=head_1_middle\n            lblPlayerName \"demo\"", at);

			s.Type("click beganBtn");
			at = s.WaitFor("UILoadingView(Clone)", at);
		}
	}

	[Fact]
	public void GoldModeCostsTheDiamondsOfItsCountAndStartsTheBattle()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			s.Type("click entertainmentbtn");
			at = s.WaitFor("_lblGoldModeCount \"消耗 5\"", at);
			s.Type("click mode1v1Btn");
			s.WaitFor("UILoadingView(Clone)", at);
			// The record is charged before the battle's 10012 is sent.
			Assert.Equal((45, 1), (s.server.Account("demo").diamond, s.server.Account("demo").goldModeCount));
		}
	}

	[Fact]
	public void CareerLevelShowsItsGoalsTakesTheLineupAndEnters()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			s.Type("click copybtn");
			at = s.WaitFor("UICpyLevelList(Clone)", at);
			s.WaitFor("_lblChapterName \"第一章\"", at);
			at = s.WaitFor("levelItems[0] \"第一关 0/3\" [button]", at);
			s.Type("click levelItems[0]");
			at = s.WaitFor("UICheckpointInfoView(Clone)", at);
			s.WaitFor("content \"击败3辆敌车\"", at);
			s.WaitFor("itemname \"金币x200\"", at);
			// The lineup the server holds: the account's car in the first place.
			at = s.WaitFor("mycarList[0]\n        itemicon sprite=car_1001_show", at);

			s.Type("click Btn_Changelineup");
			at = s.WaitFor("myItems[0] \"[√] 碰碰车\" [button]", at);
			s.Type("click Btn_confirm");
			s.Type("click Btn_StartCheckpoint");
			s.WaitFor("UILoadingView(Clone)", at);
		}
	}

	// The chapter's star boxes (star_reward, a box a 12, 18 and 24 stars): with four levels won with three stars in the
	// record, the 18-star box pays nothing, the 12-star box its 100 gold, and once only.
	[Fact]
	public void TheTwelveStarBoxPaysOnce()
	{
		using (GameSession s = new GameSession()) {
			StringWriter log = new StringWriter();
			s.server.Log = log;
			PlayerRecord demo = s.server.Account("demo");
			for (int level = 1; level <= 4; level++) demo.levelStars[level] = 7;
			int at = s.LoginToMainMenu();
			s.Type("click copybtn");
			at = s.WaitFor("lb_starNum \"12\"", at);
			s.Type("click rewardBoxes[1]");
			s.Type("click rewardBoxes[0]");
			s.WaitFor("lblnum \"X100\"", at);
			s.WaitFor("Lb_Gold \"1100\"", at);
			s.Type("click rewardBoxes[0]");
			Assert.True(GameSession.Until(() => { lock (log) return log.ToString().Contains("box 0 not open or taken"); }));
			Assert.Equal((1100, 1), (demo.gold, demo.starPrizes[1]));
		}
	}
}
